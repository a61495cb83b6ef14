/*
 * Converts XRMediaQuadLayerInit to and from a JSTape as four slots: space, transform, width and
 * height. WriteMembers emits a value or a null for each slot. ReadMembers reads the slots in the
 * same order and assigns only non-null results to a freshly created instance.
 */
#pragma warning disable
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>Codec for <see cref="global::JalviVan.SpawnJS.JSObjects.XRMediaQuadLayerInit"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRMediaQuadLayerInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRMediaQuadLayerInit>
    {
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _w0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRigidTransform> _w1 = new();
        private readonly JSPocoMember<float?> _w2 = new();
        private readonly JSPocoMember<float?> _w3 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _r0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRigidTransform> _r1 = new();
        private readonly JSPocoMember<float?> _r2 = new();
        private readonly JSPocoMember<float?> _r3 = new();

        /// <summary>
        /// The same four camelCase names appear in both arrays, in slot order, for example Width
        /// becoming width.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRMediaQuadLayerInit() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("Height") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("Height") })
        { }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRMediaQuadLayerInit value)
        {
            if (value.Space is global::JalviVan.SpawnJS.JSObjects.XRSpace __m0) _w0.Write(tape, __m0); else tape.WriteNull();
            if (value.Transform is global::JalviVan.SpawnJS.JSObjects.XRRigidTransform __m1) _w1.Write(tape, __m1); else tape.WriteNull();
            // Width and Height are float? properties. A value such as 1.5 is written as a number,
            // and a null is written as null.
            if (value.Width is float __m2) _w2.Write(tape, __m2); else tape.WriteNull();
            if (value.Height is float __m3) _w3.Write(tape, __m3); else tape.WriteNull();
        }

        /// <summary>
        /// The schema order must match the order of the reads in ReadMembers.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.XRMediaQuadLayerInit ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            var v = new global::JalviVan.SpawnJS.JSObjects.XRMediaQuadLayerInit();
            var m0 = _r0.Read(ref reader); if (m0 != null) v.Space = m0;
            var m1 = _r1.Read(ref reader); if (m1 != null) v.Transform = m1;
            // A null Width read leaves the property as the new instance set it, rather than
            // clearing it.
            var m2 = _r2.Read(ref reader); if (m2 != null) v.Width = m2;
            var m3 = _r3.Read(ref reader); if (m3 != null) v.Height = m3;
            return v;
        }
    }
}
