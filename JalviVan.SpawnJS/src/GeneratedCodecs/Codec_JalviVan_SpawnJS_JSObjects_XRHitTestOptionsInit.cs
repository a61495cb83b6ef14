/*
 * Encodes the space, entity types and offset ray of XRHitTestOptionsInit on a JSTape, and decodes
 * them in that order. Missing members are marked in two ways. A missing Space is written as null,
 * while a missing EntityTypes or OffsetRay is written as absent.
 */
#pragma warning disable
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>Codec for <see cref="global::JalviVan.SpawnJS.JSObjects.XRHitTestOptionsInit"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRHitTestOptionsInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRHitTestOptionsInit>
    {
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _w0 = new();
        /// <summary>
        /// The writer and reader members are separate instances for each position. They are created
        /// once with the codec and reused for every value it handles.
        /// </summary>
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<string>> _w1 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRay> _w2 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRSpace> _r0 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<string>> _r1 = new();
        private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.XRRay> _r2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_XRHitTestOptionsInit() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("EntityTypes"), JsonNamingPolicy.CamelCase.ConvertName("OffsetRay") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("Space"), JsonNamingPolicy.CamelCase.ConvertName("EntityTypes"), JsonNamingPolicy.CamelCase.ConvertName("OffsetRay") })
        { }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRHitTestOptionsInit value)
        {
            // Space is the only member here whose missing value becomes a tape null rather than an
            // absent marker.
            if (value.Space is global::JalviVan.SpawnJS.JSObjects.XRSpace __m0) _w0.Write(tape, __m0); else tape.WriteNull();
            // An empty EntityTypes sequence still counts as a value and is written. Only null
            // becomes absent.
            if (value.EntityTypes is global::System.Collections.Generic.IEnumerable<string> __m1) _w1.Write(tape, __m1); else tape.WriteAbsent();
            if (value.OffsetRay is global::JalviVan.SpawnJS.JSObjects.XRRay __m2) _w2.Write(tape, __m2); else tape.WriteAbsent();
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.XRHitTestOptionsInit ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            var v = new global::JalviVan.SpawnJS.JSObjects.XRHitTestOptionsInit();
            // Reads run in the same order as the writes. A null result leaves the property as the
            // new instance set it.
            var m0 = _r0.Read(ref reader); if (m0 != null) v.Space = m0;
            var m1 = _r1.Read(ref reader); if (m1 != null) v.EntityTypes = m1;
            var m2 = _r2.Read(ref reader); if (m2 != null) v.OffsetRay = m2;
            return v;
        }
    }
}
