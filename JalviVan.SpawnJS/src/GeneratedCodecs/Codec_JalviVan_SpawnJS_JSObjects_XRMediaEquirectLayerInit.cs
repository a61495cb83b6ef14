/*
 * Writes XRMediaEquirectLayerInit to a JSTape as six positional slots and reads it back. The slots
 * are space, transform, radius, then the central horizontal, upper vertical and lower vertical
 * angles. A member with no value is written as null rather than absent. On read, each slot fills
 * its property only when the result is non-null. Writes, reads, names and schemas are matched by
 * position alone, so all four must change together.
 */
#pragma warning disable
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>Codec for <see cref="global::JalviVan.SpawnJS.JSObjects.XRMediaEquirectLayerInit"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRMediaEquirectLayerInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRMediaEquirectLayerInit>
    {
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _w0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRigidTransform> _w1 = new();
        private readonly JSPocoMember<float?> _w2 = new();
        private readonly JSPocoMember<float?> _w3 = new();
        private readonly JSPocoMember<float?> _w4 = new();
        private readonly JSPocoMember<float?> _w5 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _r0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRigidTransform> _r1 = new();
        private readonly JSPocoMember<float?> _r2 = new();
        private readonly JSPocoMember<float?> _r3 = new();
        private readonly JSPocoMember<float?> _r4 = new();
        private readonly JSPocoMember<float?> _r5 = new();

        /// <summary>
        /// Both arrays carry the same six camelCase names, such as UpperVerticalAngle becoming
        /// upperVerticalAngle, in slot order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRMediaEquirectLayerInit() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Radius"), JsonNamingPolicy.CamelCase.ConvertName("CentralHorizontalAngle"), JsonNamingPolicy.CamelCase.ConvertName("UpperVerticalAngle"), JsonNamingPolicy.CamelCase.ConvertName("LowerVerticalAngle") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Radius"), JsonNamingPolicy.CamelCase.ConvertName("CentralHorizontalAngle"), JsonNamingPolicy.CamelCase.ConvertName("UpperVerticalAngle"), JsonNamingPolicy.CamelCase.ConvertName("LowerVerticalAngle") })
        { }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRMediaEquirectLayerInit value)
        {
            // Space and Transform are reference members. A null one writes a null entry rather
            // than skipping its slot.
            if (value.Space is global::JalviVan.SpawnJS.JSObjects.XRSpace __m0) _w0.Write(tape, __m0); else tape.WriteNull();
            if (value.Transform is global::JalviVan.SpawnJS.JSObjects.XRRigidTransform __m1) _w1.Write(tape, __m1); else tape.WriteNull();
            if (value.Radius is float __m2) _w2.Write(tape, __m2); else tape.WriteNull();
            // The three angles follow Radius in a fixed order. Swapping two of these writes would
            // hand each value to the other's property on read, because the reads also go by
            // position.
            if (value.CentralHorizontalAngle is float __m3) _w3.Write(tape, __m3); else tape.WriteNull();
            if (value.UpperVerticalAngle is float __m4) _w4.Write(tape, __m4); else tape.WriteNull();
            if (value.LowerVerticalAngle is float __m5) _w5.Write(tape, __m5); else tape.WriteNull();
        }

        /// <summary>
        /// The six read schemas are listed in the order ReadMembers calls _r0 through _r5.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.XRMediaEquirectLayerInit ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            var v = new global::JalviVan.SpawnJS.JSObjects.XRMediaEquirectLayerInit();
            // Each non-null read overwrites the matching property. A null read leaves the value
            // the new instance started with.
            var m0 = _r0.Read(ref reader); if (m0 != null) v.Space = m0;
            var m1 = _r1.Read(ref reader); if (m1 != null) v.Transform = m1;
            var m2 = _r2.Read(ref reader); if (m2 != null) v.Radius = m2;
            var m3 = _r3.Read(ref reader); if (m3 != null) v.CentralHorizontalAngle = m3;
            var m4 = _r4.Read(ref reader); if (m4 != null) v.UpperVerticalAngle = m4;
            var m5 = _r5.Read(ref reader); if (m5 != null) v.LowerVerticalAngle = m5;
            return v;
        }
    }
}
