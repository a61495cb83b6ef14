/*
 * Moves WebTransportOptions across a JSTape as four ordered slots: pooling flag, unreliable flag,
 * certificate hash list and congestion control. WriteMembers fills each slot with either a value
 * or an absent marker. ReadMembers then reads the slots back in that order into a new instance. A
 * read result is copied onto the instance only when it is non-null. The write members, read
 * members, name arrays and schemas are all indexed 0 to 3 in that one order, so adding or moving a
 * member means changing every one of them together.
 */
#pragma warning disable
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>Codec for <see cref="global::JalviVan.SpawnJS.JSObjects.WebTransportOptions"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_WebTransportOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.WebTransportOptions>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.List<global::JalviVan.SpawnJS.JSObjects.WebTransportHash>> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.List<global::JalviVan.SpawnJS.JSObjects.WebTransportHash>> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();

        /// <summary>
        /// Both arrays hold the same camelCase names, with AllowPooling becoming allowPooling. The
        /// names are listed in the order the members are written and read.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_WebTransportOptions() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("AllowPooling"), JsonNamingPolicy.CamelCase.ConvertName("RequireUnreliable"), JsonNamingPolicy.CamelCase.ConvertName("ServerCertificateHashes"), JsonNamingPolicy.CamelCase.ConvertName("CongestionControl") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("AllowPooling"), JsonNamingPolicy.CamelCase.ConvertName("RequireUnreliable"), JsonNamingPolicy.CamelCase.ConvertName("ServerCertificateHashes"), JsonNamingPolicy.CamelCase.ConvertName("CongestionControl") })
        { }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.WebTransportOptions value)
        {
            if (value.AllowPooling is bool __m0) _w0.Write(tape, __m0); else tape.WriteAbsent();
            if (value.RequireUnreliable is bool __m1) _w1.Write(tape, __m1); else tape.WriteAbsent();
            // Only a null list is written as absent. An empty list still passes the type pattern
            // and is written as a value.
            if (value.ServerCertificateHashes is global::System.Collections.Generic.List<global::JalviVan.SpawnJS.JSObjects.WebTransportHash> __m2) _w2.Write(tape, __m2); else tape.WriteAbsent();
            if (value.CongestionControl is string __m3) _w3.Write(tape, __m3); else tape.WriteAbsent();
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.WebTransportOptions ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            var v = new global::JalviVan.SpawnJS.JSObjects.WebTransportOptions();
            // When Read yields null, the property keeps whatever value the new instance was
            // created with. A null slot therefore never overwrites a default.
            var m0 = _r0.Read(ref reader); if (m0 != null) v.AllowPooling = m0;
            var m1 = _r1.Read(ref reader); if (m1 != null) v.RequireUnreliable = m1;
            var m2 = _r2.Read(ref reader); if (m2 != null) v.ServerCertificateHashes = m2;
            var m3 = _r3.Read(ref reader); if (m3 != null) v.CongestionControl = m3;
            return v;
        }
    }
}
