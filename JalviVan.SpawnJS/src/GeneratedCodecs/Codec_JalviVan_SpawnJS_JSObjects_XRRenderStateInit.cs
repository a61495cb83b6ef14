/*
 * Encodes an XRRenderStateInit to and from a JSTape as six positional members: near and far depth,
 * the passthrough flag, the inline vertical field of view, the base layer and the layer list.
 * Every member is optional on both sides: WriteMembers writes absent for any null property, and
 * ReadMembers sets a property only when its reader returns non-null. The names passed to the base
 * constructor, the writer and reader fields, and the schema entries share one index per property,
 * so their order must match.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs {
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRRenderStateInit : JSPocoCodec<XRRenderStateInit> {
        private static readonly string _M0 = JsonNamingPolicy.CamelCase.ConvertName("DepthNear");
        private static readonly string _M1 = JsonNamingPolicy.CamelCase.ConvertName("DepthFar");
        private static readonly string _M2 = JsonNamingPolicy.CamelCase.ConvertName("PassthroughFullyObscured");
        private static readonly string _M3 = JsonNamingPolicy.CamelCase.ConvertName("InlineVerticalFieldOfView");
        private static readonly string _M4 = JsonNamingPolicy.CamelCase.ConvertName("BaseLayer");
        /// <summary>
        /// CamelCase turns "PassthroughFullyObscured" into "passthroughFullyObscured" and "Layers"
        /// into "layers".
        /// </summary>
        private static readonly string _M5 = JsonNamingPolicy.CamelCase.ConvertName("Layers");

        private readonly JSPocoMember<double?> _w0 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _w1 = new JSPocoMember<double?>();
        private readonly JSPocoMember<bool?> _w2 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<double?> _w3 = new JSPocoMember<double?>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.XRWebGLLayer> _w4 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.XRWebGLLayer>();
        /// <summary>
        /// The layer list is handed to one member as a whole IEnumerable&lt;XRLayer&gt;;
        /// WriteMembers does not enumerate it itself.
        /// </summary>
        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<JalviVan.SpawnJS.JSObjects.XRLayer>> _w5 = new JSPocoMember<System.Collections.Generic.IEnumerable<JalviVan.SpawnJS.JSObjects.XRLayer>>();

        private readonly JSPocoMember<double?> _r0 = new JSPocoMember<double?>();
        private readonly JSPocoMember<double?> _r1 = new JSPocoMember<double?>();
        private readonly JSPocoMember<bool?> _r2 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<double?> _r3 = new JSPocoMember<double?>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.XRWebGLLayer> _r4 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.XRWebGLLayer>();
        private readonly JSPocoMember<System.Collections.Generic.IEnumerable<JalviVan.SpawnJS.JSObjects.XRLayer>> _r5 = new JSPocoMember<System.Collections.Generic.IEnumerable<JalviVan.SpawnJS.JSObjects.XRLayer>>();

        /// <summary>
        /// The same six names are passed twice, in the order WriteMembers writes them.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRRenderStateInit() : base(new[] {
            _M0, _M1, _M2, _M3, _M4, _M5
        }, new[] {
            _M0, _M1, _M2, _M3, _M4, _M5
        }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.XRRenderStateInit value) {
            double? V0 = value.DepthNear;
            // Depth values are double?, so 0.0 is written as a value and only null becomes absent.
            if (V0 == null) tape.WriteAbsent(); else _w0.Write(tape, V0);

            double? V1 = value.DepthFar;
            if (V1 == null) tape.WriteAbsent(); else _w1.Write(tape, V1);

            bool? V2 = value.PassthroughFullyObscured;
            if (V2 == null) tape.WriteAbsent(); else _w2.Write(tape, V2);

            double? V3 = value.InlineVerticalFieldOfView;
            if (V3 == null) tape.WriteAbsent(); else _w3.Write(tape, V3);

            JalviVan.SpawnJS.JSObjects.XRWebGLLayer V4 = value.BaseLayer;
            // BaseLayer and Layers are checked independently; both, either or neither may be
            // written.
            if (V4 == null) tape.WriteAbsent(); else _w4.Write(tape, V4);

            System.Collections.Generic.IEnumerable<JalviVan.SpawnJS.JSObjects.XRLayer> V5 = value.Layers;
            if (V5 == null) tape.WriteAbsent(); else _w5.Write(tape, V5);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] {
            _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema
        };

        /// <summary>
        /// Each property is assigned only when its reader returns non-null, so a null read leaves
        /// the value set by the parameterless constructor. The six reads must stay in this order to
        /// line up with the six schemas.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.XRRenderStateInit ReadMembers(ref JSTapeReader reader) {
            JalviVan.SpawnJS.JSObjects.XRRenderStateInit value = new JalviVan.SpawnJS.JSObjects.XRRenderStateInit();

            double? V0 = _r0.Read(ref reader);
            if (V0 != null) value.DepthNear = V0;

            double? V1 = _r1.Read(ref reader);
            if (V1 != null) value.DepthFar = V1;

            bool? V2 = _r2.Read(ref reader);
            if (V2 != null) value.PassthroughFullyObscured = V2;

            double? V3 = _r3.Read(ref reader);
            if (V3 != null) value.InlineVerticalFieldOfView = V3;

            JalviVan.SpawnJS.JSObjects.XRWebGLLayer V4 = _r4.Read(ref reader);
            if (V4 != null) value.BaseLayer = V4;

            System.Collections.Generic.IEnumerable<JalviVan.SpawnJS.JSObjects.XRLayer> V5 = _r5.Read(ref reader);
            // Layers receives the enumerable returned by the reader itself; no copy is made here.
            if (V5 != null) value.Layers = V5;

            return value;
        }
    }
}
