/*
 * Serialises MediaRecorderOptions to a JSTape and rebuilds it, covering a MIME type string and
 * three optional 64-bit bit-rate values. The constructor derives the member names with the
 * camel-case naming policy. The write path, the read path and the schema list each walk slots 0 to
 * 3 in the same order. Null members are written as absent, and null reads are not assigned.
 */
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaRecorderOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.MediaRecorderOptions>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        /// <summary>
        /// Bit rates are carried as nullable long, so a value beyond int range, such as
        /// 5,000,000,000, fits without narrowing.
        /// </summary>
        private readonly JSPocoMember<System.Nullable<long>> _w1 = new JSPocoMember<System.Nullable<long>>();
        private readonly JSPocoMember<System.Nullable<long>> _w2 = new JSPocoMember<System.Nullable<long>>();
        private readonly JSPocoMember<System.Nullable<long>> _w3 = new JSPocoMember<System.Nullable<long>>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Nullable<long>> _r1 = new JSPocoMember<System.Nullable<long>>();
        private readonly JSPocoMember<System.Nullable<long>> _r2 = new JSPocoMember<System.Nullable<long>>();
        private readonly JSPocoMember<System.Nullable<long>> _r3 = new JSPocoMember<System.Nullable<long>>();

        /// <summary>
        /// ConvertName runs each time a codec instance is constructed: "MimeType" becomes
        /// "mimeType" and "BitsPerSecond" becomes "bitsPerSecond". Position i in each array names
        /// slot i.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_MediaRecorderOptions() : base(
            new string[] {
                JsonNamingPolicy.CamelCase.ConvertName("MimeType"),
                JsonNamingPolicy.CamelCase.ConvertName("AudioBitsPerSecond"),
                JsonNamingPolicy.CamelCase.ConvertName("VideoBitsPerSecond"),
                JsonNamingPolicy.CamelCase.ConvertName("BitsPerSecond")
            },
            new string[] {
                JsonNamingPolicy.CamelCase.ConvertName("MimeType"),
                JsonNamingPolicy.CamelCase.ConvertName("AudioBitsPerSecond"),
                JsonNamingPolicy.CamelCase.ConvertName("VideoBitsPerSecond"),
                JsonNamingPolicy.CamelCase.ConvertName("BitsPerSecond")
            })
        { }

        /// <summary>
        /// Each slot gets exactly one tape call, WriteAbsent for null or the slot's handler
        /// otherwise, so a missing MimeType does not shift the bit-rate slots.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.MediaRecorderOptions value)
        {
            var _v0_0 = value.MimeType;
            if (_v0_0 is null) tape.WriteAbsent(); else _w0.Write(tape, _v0_0);
            var _v1_0 = value.AudioBitsPerSecond;
            if (_v1_0 is null) tape.WriteAbsent(); else _w1.Write(tape, _v1_0);
            var _v2_0 = value.VideoBitsPerSecond;
            if (_v2_0 is null) tape.WriteAbsent(); else _w2.Write(tape, _v2_0);
            var _v3_0 = value.BitsPerSecond;
            if (_v3_0 is null) tape.WriteAbsent(); else _w3.Write(tape, _v3_0);
        }

        protected override JSSchema[] ReadMemberSchemas()
            => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

        /// <summary>
        /// Reads the slots in write order. A slot that yields a value, such as 128000 for slot 1,
        /// is stored in AudioBitsPerSecond, and a null leaves that property as constructed.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.MediaRecorderOptions ReadMembers(ref JSTapeReader reader)
        {
            var __result = new JalviVan.SpawnJS.JSObjects.MediaRecorderOptions();
            var _m0 = _r0.Read(ref reader); if (_m0 is not null) __result.MimeType = _m0;
            var _m1 = _r1.Read(ref reader); if (_m1 is not null) __result.AudioBitsPerSecond = _m1;
            var _m2 = _r2.Read(ref reader); if (_m2 is not null) __result.VideoBitsPerSecond = _m2;
            var _m3 = _r3.Read(ref reader); if (_m3 is not null) __result.BitsPerSecond = _m3;
            return __result;
        }
    }
}
