/*
 * Converts an XRCubeLayerInit to and from a JSTape by moving its nine properties in one fixed
 * order: space, view pixel width and height, colour and depth format, static flag, layout, mip
 * levels and orientation. The constructor gives the base codec the camel-cased names. WriteMembers
 * pushes values in that order, and ReadMemberSchemas and ReadMembers pull them back in the same
 * order. The index of each name, writer, reader and schema must therefore stay aligned. Writing
 * and reading each use their own JSPocoMember per property.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs {
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRCubeLayerInit : JSPocoCodec<XRCubeLayerInit> {
        /// <summary>
        /// JsonNamingPolicy.CamelCase lowers the leading capital, so "Space" becomes "space" and
        /// "ViewPixelWidth" becomes "viewPixelWidth"; these static names are computed once for the
        /// class.
        /// </summary>
        private static readonly string _M0 = JsonNamingPolicy.CamelCase.ConvertName("Space");
        private static readonly string _M1 = JsonNamingPolicy.CamelCase.ConvertName("ViewPixelWidth");
        private static readonly string _M2 = JsonNamingPolicy.CamelCase.ConvertName("ViewPixelHeight");
        private static readonly string _M3 = JsonNamingPolicy.CamelCase.ConvertName("ColorFormat");
        private static readonly string _M4 = JsonNamingPolicy.CamelCase.ConvertName("DepthFormat");
        private static readonly string _M5 = JsonNamingPolicy.CamelCase.ConvertName("IsStatic");
        private static readonly string _M6 = JsonNamingPolicy.CamelCase.ConvertName("Layout");
        private static readonly string _M7 = JsonNamingPolicy.CamelCase.ConvertName("MipLevels");
        private static readonly string _M8 = JsonNamingPolicy.CamelCase.ConvertName("Orientation");

        /// <summary>
        /// Writer members, one per property, indexed like _M0 to _M8; nullable value types such as
        /// uint? are handed over as the nullable type rather than unwrapped.
        /// </summary>
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.XRSpace> _w0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.XRSpace>();
        private readonly JSPocoMember<int> _w1 = new JSPocoMember<int>();
        private readonly JSPocoMember<int> _w2 = new JSPocoMember<int>();
        private readonly JSPocoMember<uint?> _w3 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _w4 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<bool?> _w5 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<string> _w6 = new JSPocoMember<string>();
        private readonly JSPocoMember<int?> _w7 = new JSPocoMember<int?>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.DOMPointReadOnly> _w8 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.DOMPointReadOnly>();

        /// <summary>
        /// Reader members mirror the writers type for type; only these feed ReadMemberSchemas.
        /// </summary>
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.XRSpace> _r0 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.XRSpace>();
        private readonly JSPocoMember<int> _r1 = new JSPocoMember<int>();
        private readonly JSPocoMember<int> _r2 = new JSPocoMember<int>();
        private readonly JSPocoMember<uint?> _r3 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<uint?> _r4 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<bool?> _r5 = new JSPocoMember<bool?>();
        private readonly JSPocoMember<string> _r6 = new JSPocoMember<string>();
        private readonly JSPocoMember<int?> _r7 = new JSPocoMember<int?>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.DOMPointReadOnly> _r8 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.DOMPointReadOnly>();

        /// <summary>
        /// Both arrays list the same names in the same order. Neither WriteMembers nor ReadMembers
        /// writes or checks a name, so values are matched by position alone. Adding a property
        /// means inserting its name, writer, reader and schema at the same index.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRCubeLayerInit() : base(new[] {
            _M0, _M1, _M2, _M3, _M4, _M5, _M6, _M7, _M8
        }, new[] {
            _M0, _M1, _M2, _M3, _M4, _M5, _M6, _M7, _M8
        }) { }

        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.XRCubeLayerInit value) {
            JalviVan.SpawnJS.JSObjects.XRSpace V0 = value.Space;
            // A null Space is recorded as an explicit null, whereas the nullable members below are
            // recorded as absent when null, so the two cases are written differently on the tape.
            if (V0 == null) tape.WriteNull(); else _w0.Write(tape, V0);

            int V1 = value.ViewPixelWidth;
            // Width and height are plain ints and are always written, even when zero.
            _w1.Write(tape, V1);

            int V2 = value.ViewPixelHeight;
            _w2.Write(tape, V2);

            uint? V3 = value.ColorFormat;
            // Only null is tested, so a ColorFormat of 0 is still written as a value; null alone
            // becomes absent.
            if (V3 == null) tape.WriteAbsent(); else _w3.Write(tape, V3);

            uint? V4 = value.DepthFormat;
            if (V4 == null) tape.WriteAbsent(); else _w4.Write(tape, V4);

            bool? V5 = value.IsStatic;
            if (V5 == null) tape.WriteAbsent(); else _w5.Write(tape, V5);

            string V6 = value.Layout;
            if (V6 == null) tape.WriteAbsent(); else _w6.Write(tape, V6);

            int? V7 = value.MipLevels;
            if (V7 == null) tape.WriteAbsent(); else _w7.Write(tape, V7);

            JalviVan.SpawnJS.JSObjects.DOMPointReadOnly V8 = value.Orientation;
            if (V8 == null) tape.WriteAbsent(); else _w8.Write(tape, V8);
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] {
            _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema
        };

        /// <summary>
        /// Starts from a default-constructed object and reads members in the write order; a null
        /// from a reader leaves that property at its constructor value instead of overwriting it.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.XRCubeLayerInit ReadMembers(ref JSTapeReader reader) {
            JalviVan.SpawnJS.JSObjects.XRCubeLayerInit value = new JalviVan.SpawnJS.JSObjects.XRCubeLayerInit();

            JalviVan.SpawnJS.JSObjects.XRSpace V0 = _r0.Read(ref reader);
            if (V0 != null) value.Space = V0;

            int V1 = _r1.Read(ref reader);
            // Assigned unconditionally because an int read cannot be null.
            value.ViewPixelWidth = V1;

            int V2 = _r2.Read(ref reader);
            value.ViewPixelHeight = V2;

            uint? V3 = _r3.Read(ref reader);
            if (V3 != null) value.ColorFormat = V3;

            uint? V4 = _r4.Read(ref reader);
            if (V4 != null) value.DepthFormat = V4;

            bool? V5 = _r5.Read(ref reader);
            if (V5 != null) value.IsStatic = V5;

            string V6 = _r6.Read(ref reader);
            if (V6 != null) value.Layout = V6;

            int? V7 = _r7.Read(ref reader);
            if (V7 != null) value.MipLevels = V7;

            JalviVan.SpawnJS.JSObjects.DOMPointReadOnly V8 = _r8.Read(ref reader);
            if (V8 != null) value.Orientation = V8;

            return value;
        }
    }
}
