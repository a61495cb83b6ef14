/*
 * Converts a RelyingParty to and from a JSTape by writing and reading its two string members, Id
 * then Name, in a fixed order. The constructor gives the base codec the camelCase names "id" and
 * "name" as both name lists. WriteMembers, ReadMemberSchemas and ReadMembers all walk the members
 * in that same order. A null property goes onto the tape as an absent marker rather than being
 * skipped.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RelyingParty : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.RelyingParty>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_RelyingParty() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Id"), JsonNamingPolicy.CamelCase.ConvertName("Name") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Id"), JsonNamingPolicy.CamelCase.ConvertName("Name") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.RelyingParty value)
        {
            { var __v = value.Id; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Name; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.RelyingParty ReadMembers(ref JSTapeReader reader)
        {
            // A read that returns null is not assigned, so that property keeps whatever value the
            // new object starts with.
            var value = new global::JalviVan.SpawnJS.JSObjects.RelyingParty();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Id = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Name = __raw; } }
            return value;
        }
    }
}
