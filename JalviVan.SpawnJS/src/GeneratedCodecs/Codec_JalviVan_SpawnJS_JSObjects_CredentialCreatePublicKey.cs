/*
 * Encodes and decodes CredentialCreatePublicKey objects over a JSTape as eleven positional slots,
 * from Attestation through Hints. Each slot has its own writer and reader member object, numbered
 * 0 to 10 by position. The two name arrays, WriteMembers, ReadMemberSchemas and ReadMembers all
 * walk the slots in that one order. WriteMembers puts exactly one entry per slot, so a null never
 * shifts later members. ReadMembers builds a default instance and fills in only the slots that
 * read back non-null.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CredentialCreatePublicKey : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.CredentialCreatePublicKey>
    {
        /// <summary>
        /// Writers _w0 to _w10 are used only by WriteMembers. The matching _r fields below feed
        /// ReadMemberSchemas and ReadMembers.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<List<string>> _w1 = new();
        private readonly JSPocoMember<AuthenticatorSelection> _w2 = new();
        /// <summary>
        /// Challenge is typed as a four-way union, and one member object of that union type handles
        /// it in each direction.
        /// </summary>
        private readonly JSPocoMember<Union<ArrayBuffer, Uint8Array, DataView, byte[]>> _w3 = new();
        private readonly JSPocoMember<IEnumerable<CredentialCreatePublicKeyExclude>> _w4 = new();
        private readonly JSPocoMember<object> _w5 = new();
        private readonly JSPocoMember<List<PublicKeyCredentialParameter>> _w6 = new();
        private readonly JSPocoMember<RelyingParty> _w7 = new();
        /// <summary>
        /// Timeout is the only nullable value type in this codec. A null timeout is written as
        /// absent, while 0 is written as a value.
        /// </summary>
        private readonly JSPocoMember<double?> _w8 = new();
        private readonly JSPocoMember<CredentialUser> _w9 = new();
        private readonly JSPocoMember<List<string>> _w10 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<List<string>> _r1 = new();
        private readonly JSPocoMember<AuthenticatorSelection> _r2 = new();
        private readonly JSPocoMember<Union<ArrayBuffer, Uint8Array, DataView, byte[]>> _r3 = new();
        private readonly JSPocoMember<IEnumerable<CredentialCreatePublicKeyExclude>> _r4 = new();
        private readonly JSPocoMember<object> _r5 = new();
        private readonly JSPocoMember<List<PublicKeyCredentialParameter>> _r6 = new();
        private readonly JSPocoMember<RelyingParty> _r7 = new();
        private readonly JSPocoMember<double?> _r8 = new();
        private readonly JSPocoMember<CredentialUser> _r9 = new();
        private readonly JSPocoMember<List<string>> _r10 = new();
        /// <summary>
        /// Camel-casing turns "Rp" into "rp", "PubKeyCredParams" into "pubKeyCredParams" and
        /// "AuthenticatorSelection" into "authenticatorSelection". A name moved in one array must
        /// move in the other array and in every method.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_CredentialCreatePublicKey() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Attestation"), JsonNamingPolicy.CamelCase.ConvertName("AttestationFormats"), JsonNamingPolicy.CamelCase.ConvertName("AuthenticatorSelection"), JsonNamingPolicy.CamelCase.ConvertName("Challenge"), JsonNamingPolicy.CamelCase.ConvertName("ExcludeCredentials"), JsonNamingPolicy.CamelCase.ConvertName("Extensions"), JsonNamingPolicy.CamelCase.ConvertName("PubKeyCredParams"), JsonNamingPolicy.CamelCase.ConvertName("Rp"), JsonNamingPolicy.CamelCase.ConvertName("Timeout"), JsonNamingPolicy.CamelCase.ConvertName("User"), JsonNamingPolicy.CamelCase.ConvertName("Hints") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Attestation"), JsonNamingPolicy.CamelCase.ConvertName("AttestationFormats"), JsonNamingPolicy.CamelCase.ConvertName("AuthenticatorSelection"), JsonNamingPolicy.CamelCase.ConvertName("Challenge"), JsonNamingPolicy.CamelCase.ConvertName("ExcludeCredentials"), JsonNamingPolicy.CamelCase.ConvertName("Extensions"), JsonNamingPolicy.CamelCase.ConvertName("PubKeyCredParams"), JsonNamingPolicy.CamelCase.ConvertName("Rp"), JsonNamingPolicy.CamelCase.ConvertName("Timeout"), JsonNamingPolicy.CamelCase.ConvertName("User"), JsonNamingPolicy.CamelCase.ConvertName("Hints") }) { }
        /// <summary>
        /// Each property is read once into a local and tested. Null gives an absent marker, and
        /// anything else goes to the writer with the same index. Empty lists and empty strings are
        /// not null, so they are written as values.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.CredentialCreatePublicKey value)
        {
            { var __v = value.Attestation; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.AttestationFormats; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.AuthenticatorSelection; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Challenge; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.ExcludeCredentials; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.Extensions; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
            { var __v = value.PubKeyCredParams; if (__v is null) { tape.WriteAbsent(); } else { _w6.Write(tape, __v); } }
            { var __v = value.Rp; if (__v is null) { tape.WriteAbsent(); } else { _w7.Write(tape, __v); } }
            { var __v = value.Timeout; if (__v is null) { tape.WriteAbsent(); } else { _w8.Write(tape, __v); } }
            { var __v = value.User; if (__v is null) { tape.WriteAbsent(); } else { _w9.Write(tape, __v); } }
            { var __v = value.Hints; if (__v is null) { tape.WriteAbsent(); } else { _w10.Write(tape, __v); } }
        }
        /// <summary>
        /// Eleven schemas, one per reader, in slot order.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.CredentialCreatePublicKey ReadMembers(ref JSTapeReader reader)
        {
            // Starts from the parameterless constructor, so any slot that reads back null leaves
            // that property at its constructed value. Any non-null result, such as a Timeout of 0,
            // is assigned.
            var value = new global::JalviVan.SpawnJS.JSObjects.CredentialCreatePublicKey();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Attestation = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.AttestationFormats = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.AuthenticatorSelection = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Challenge = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.ExcludeCredentials = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.Extensions = __raw; } }
            { var __raw = _r6.Read(ref reader); if (__raw is not null) { value.PubKeyCredParams = __raw; } }
            { var __raw = _r7.Read(ref reader); if (__raw is not null) { value.Rp = __raw; } }
            { var __raw = _r8.Read(ref reader); if (__raw is not null) { value.Timeout = __raw; } }
            { var __raw = _r9.Read(ref reader); if (__raw is not null) { value.User = __raw; } }
            { var __raw = _r10.Read(ref reader); if (__raw is not null) { value.Hints = __raw; } }
            return value;
        }
    }
}
