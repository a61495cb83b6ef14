/*
 * Converts WebTransportCloseInfo to and from a JSTape one member at a time, close code first and
 * reason second. WriteMembers emits one tape entry per member, and ReadMembers pulls them back in
 * the same order. The name arrays, the _w and _r members and the schema array must all keep that
 * same order.
 */
#pragma warning disable
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>Codec for <see cref="global::JalviVan.SpawnJS.JSObjects.WebTransportCloseInfo"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_WebTransportCloseInfo : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.WebTransportCloseInfo>
    {
        private readonly JSPocoMember<int?> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<int?> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_WebTransportCloseInfo() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("CloseCode"), JsonNamingPolicy.CamelCase.ConvertName("Reason") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("CloseCode"), JsonNamingPolicy.CamelCase.ConvertName("Reason") })
        { }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.WebTransportCloseInfo value)
        {
            // A null CloseCode fails the int pattern and emits an absent marker instead of a
            // value, so each member still takes one slot on the tape. For example, a CloseCode of
            // 7 writes 7, while a null CloseCode writes absent.
            if (value.CloseCode is int __m0) _w0.Write(tape, __m0); else tape.WriteAbsent();
            if (value.Reason is string __m1) _w1.Write(tape, __m1); else tape.WriteAbsent();
        }

        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.WebTransportCloseInfo ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            var v = new global::JalviVan.SpawnJS.JSObjects.WebTransportCloseInfo();
            var m0 = _r0.Read(ref reader); if (m0 != null) v.CloseCode = m0;
            var m1 = _r1.Read(ref reader); if (m1 != null) v.Reason = m1;
            return v;
        }
    }
}
