/*
 * Carries XRMediaCylinderLayerInit across a JSTape as five ordered slots: space, transform,
 * radius, central angle and aspect ratio. WriteMembers fills each slot with either a value or a
 * null. ReadMembers consumes the slots in that order into a new instance and skips null results.
 * The name arrays, the _w and _r members and the schema array all follow the same five-slot order.
 */
#pragma warning disable
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>Codec for <see cref="global::JalviVan.SpawnJS.JSObjects.XRMediaCylinderLayerInit"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRMediaCylinderLayerInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRMediaCylinderLayerInit>
    {
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _w0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRigidTransform> _w1 = new();
        private readonly JSPocoMember<float?> _w2 = new();
        private readonly JSPocoMember<float?> _w3 = new();
        private readonly JSPocoMember<float?> _w4 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _r0 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRigidTransform> _r1 = new();
        private readonly JSPocoMember<float?> _r2 = new();
        private readonly JSPocoMember<float?> _r3 = new();
        private readonly JSPocoMember<float?> _r4 = new();

        /// <summary>
        /// Both arrays repeat the same five camelCase names, with CentralAngle becoming
        /// centralAngle.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRMediaCylinderLayerInit() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Radius"), JsonNamingPolicy.CamelCase.ConvertName("CentralAngle"), JsonNamingPolicy.CamelCase.ConvertName("AspectRatio") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("Transform"), JsonNamingPolicy.CamelCase.ConvertName("Radius"), JsonNamingPolicy.CamelCase.ConvertName("CentralAngle"), JsonNamingPolicy.CamelCase.ConvertName("AspectRatio") })
        { }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRMediaCylinderLayerInit value)
        {
            // In this codec a missing member, whether an object or a number, is written as a null
            // entry and never as absent.
            if (value.Space is global::JalviVan.SpawnJS.JSObjects.XRSpace __m0) _w0.Write(tape, __m0); else tape.WriteNull();
            if (value.Transform is global::JalviVan.SpawnJS.JSObjects.XRRigidTransform __m1) _w1.Write(tape, __m1); else tape.WriteNull();
            // For example, a Radius of 2.5 is written as 2.5 through _w2, and a null Radius writes
            // null in its place.
            if (value.Radius is float __m2) _w2.Write(tape, __m2); else tape.WriteNull();
            if (value.CentralAngle is float __m3) _w3.Write(tape, __m3); else tape.WriteNull();
            if (value.AspectRatio is float __m4) _w4.Write(tape, __m4); else tape.WriteNull();
        }

        /// <summary>
        /// The five schemas must stay in the order in which ReadMembers reads _r0 through _r4.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.XRMediaCylinderLayerInit ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            var v = new global::JalviVan.SpawnJS.JSObjects.XRMediaCylinderLayerInit();
            var m0 = _r0.Read(ref reader); if (m0 != null) v.Space = m0;
            var m1 = _r1.Read(ref reader); if (m1 != null) v.Transform = m1;
            // m2 is a float?, so only a non-null read replaces the Radius the new instance started
            // with.
            var m2 = _r2.Read(ref reader); if (m2 != null) v.Radius = m2;
            var m3 = _r3.Read(ref reader); if (m3 != null) v.CentralAngle = m3;
            var m4 = _r4.Read(ref reader); if (m4 != null) v.AspectRatio = m4;
            return v;
        }
    }
}
