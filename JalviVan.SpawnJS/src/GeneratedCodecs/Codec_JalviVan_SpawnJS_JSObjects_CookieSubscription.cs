/*
 * Maps a CookieSubscription to and from a JSTape as two slots, Name then Url. Each slot is written
 * as a value or an absent marker and read back in the same order.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CookieSubscription : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.CookieSubscription>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        /// <summary>
        /// ConvertName gives "name" and "url", and both arrays list them in slot order.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_CookieSubscription() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("Url") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Name"), JsonNamingPolicy.CamelCase.ConvertName("Url") }) { }
        /// <summary>
        /// A null Name or Url is written as absent, while an empty string counts as a value.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.CookieSubscription value)
        {
            { var __v = value.Name; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Url; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.CookieSubscription ReadMembers(ref JSTapeReader reader)
        {
            // A null read leaves the constructor's value in place for that property.
            var value = new global::JalviVan.SpawnJS.JSObjects.CookieSubscription();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Name = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Url = __raw; } }
            return value;
        }
    }
}
