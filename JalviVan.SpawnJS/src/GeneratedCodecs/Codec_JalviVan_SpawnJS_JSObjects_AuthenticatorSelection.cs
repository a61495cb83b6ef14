/*
 * Converts AuthenticatorSelection to and from the tape. The four members follow one fixed order in
 * the name arrays, the _w and _r fields, WriteMembers, the schema array and ReadMembers, and each
 * position must name the same member everywhere. Writing marks a null member absent so later slots
 * keep their positions. Reading assigns only non-null values, so missing members keep the defaults
 * of a fresh instance.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_AuthenticatorSelection : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.AuthenticatorSelection>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<bool?> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<bool?> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();
        /// <summary>
        /// The write and read name lists are identical. Camel-casing turns
        /// "AuthenticatorAttachment" into "authenticatorAttachment" and "RequireResidentKey" into
        /// "requireResidentKey".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_AuthenticatorSelection() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("AuthenticatorAttachment"), JsonNamingPolicy.CamelCase.ConvertName("ResidentKey"), JsonNamingPolicy.CamelCase.ConvertName("RequireResidentKey"), JsonNamingPolicy.CamelCase.ConvertName("UserVerification") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("AuthenticatorAttachment"), JsonNamingPolicy.CamelCase.ConvertName("ResidentKey"), JsonNamingPolicy.CamelCase.ConvertName("RequireResidentKey"), JsonNamingPolicy.CamelCase.ConvertName("UserVerification") }) { }
        /// <summary>
        /// Each block writes exactly one slot, either absent or a value, so every call puts four
        /// slots on the tape.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.AuthenticatorSelection value)
        {
            { var __v = value.AuthenticatorAttachment; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.ResidentKey; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.RequireResidentKey; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.UserVerification; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
        }
        /// <summary>
        /// Schema positions must match the read-name order, because ReadMembers consumes slots in
        /// that sequence.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.AuthenticatorSelection ReadMembers(ref JSTapeReader reader)
        {
            // A false RequireResidentKey read back is not null and is assigned. Only a null read
            // leaves a member at its default.
            var value = new global::JalviVan.SpawnJS.JSObjects.AuthenticatorSelection();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.AuthenticatorAttachment = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.ResidentKey = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.RequireResidentKey = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.UserVerification = __raw; } }
            return value;
        }
    }
}
