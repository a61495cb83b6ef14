/*
 * Converts a LockInfo object to and from the tape format, one member at a time. WriteMembers sends
 * Name, Mode and ClientId in that order and marks each null one as absent. ReadMembers takes them
 * back in the same order into a new object. ReadMemberSchemas lists the read members' schemas in
 * that order too, and the constructor gives the base the matching names "name", "mode" and
 * "clientId".
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_LockInfo : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.LockInfo>
    {
        /// <summary>
        /// Each slot has its own write member (_w) and read member (_r), and the only link shown
        /// between slot i and the i-th name given to the base is position.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_LockInfo() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("Mode"), JsonNamingPolicy.CamelCase.ConvertName("ClientId") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("Mode"), JsonNamingPolicy.CamelCase.ConvertName("ClientId") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.LockInfo value)
        {
            { var __v = value.Name; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Mode; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.ClientId; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.LockInfo ReadMembers(ref JSTapeReader reader)
        {
            // When a read member returns null, the assignment is skipped and the property keeps
            // whatever value the parameterless constructor gave it.
            var value = new global::JalviVan.SpawnJS.JSObjects.LockInfo();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Name = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Mode = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.ClientId = __raw; } }
            return value;
        }
    }
}
