/*
 * Moves a ByteLengthQueuingStrategyOptions across a JSTape as its one required member, the int
 * HighWaterMark, named "highWaterMark". Unlike the optional codecs, neither side tests for null:
 * WriteMembers always writes the value, and ReadMembers always assigns what _r0 returns.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ByteLengthQueuingStrategyOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ByteLengthQueuingStrategyOptions>
    {
        /// <summary>
        /// HighWaterMark is a plain int, so there is no absent case and 0 is written like any other
        /// value.
        /// </summary>
        private readonly JSPocoMember<int> _w0 = new();
        private readonly JSPocoMember<int> _r0 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_ByteLengthQueuingStrategyOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("HighWaterMark") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("HighWaterMark") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ByteLengthQueuingStrategyOptions value)
        {
            var highWaterMark = value.HighWaterMark;
            _w0.Write(tape, highWaterMark);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.ByteLengthQueuingStrategyOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.ByteLengthQueuingStrategyOptions();
            var __v0 = _r0.Read(ref reader);
            // The assignment is unconditional, so the property takes the read value even when it
            // is 0.
            result.HighWaterMark = __v0;
            return result;
        }
    }
}
#nullable disable
