/*
 * Converts a MediaKeyCapabilities object to and from the tape format. WriteMembers writes
 * ContentType, EncryptionScheme and Robustness in that order, and a null string becomes an absent
 * marker rather than a value. ReadMembers reads the three back in the same order into a new
 * object. ReadMemberSchemas reports the read members' schemas in that same order.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaKeyCapabilities : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        /// <summary>
        /// ConvertName lowers only the leading word, so "EncryptionScheme" becomes
        /// "encryptionScheme". The two arrays are identical, and their order must stay in step with
        /// the writes, reads and schemas below whenever a member is added or moved.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_MediaKeyCapabilities() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("ContentType"), JsonNamingPolicy.CamelCase.ConvertName("EncryptionScheme"), JsonNamingPolicy.CamelCase.ConvertName("Robustness") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("ContentType"), JsonNamingPolicy.CamelCase.ConvertName("EncryptionScheme"), JsonNamingPolicy.CamelCase.ConvertName("Robustness") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities value)
        {
            { var __v = value.ContentType; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.EncryptionScheme; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Robustness; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities ReadMembers(ref JSTapeReader reader)
        {
            // A null from any read member leaves that property at its constructor value instead of
            // overwriting it.
            var value = new global::JalviVan.SpawnJS.JSObjects.MediaKeyCapabilities();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.ContentType = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.EncryptionScheme = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Robustness = __raw; } }
            return value;
        }
    }
}
