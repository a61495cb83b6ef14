/*
 * Converts an InstallPromptResult to and from a JSTape as two strings, Outcome then Platform,
 * named "outcome" and "platform". Unlike the options codecs, WriteMembers hands a null string to
 * WriteNull instead of WriteAbsent. ReadMembers reads both in the same order and sets only those
 * that come back non-null.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_InstallPromptResult : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.InstallPromptResult>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        /// <summary>
        /// The write and read name arrays are identical and ordered to match the write calls and
        /// ReadMemberSchemas.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_InstallPromptResult() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Outcome"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Platform") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Outcome"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Platform") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.InstallPromptResult value)
        {
            var outcome = value.Outcome;
            // Each member still gets exactly one tape call, so a null Outcome does not shift
            // Platform out of the second position.
            if (outcome == null) { tape.WriteNull(); } else { _w0.Write(tape, outcome); }
            var platform = value.Platform;
            if (platform == null) { tape.WriteNull(); return; }
            _w1.Write(tape, platform);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.InstallPromptResult ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.InstallPromptResult();
            var __v0 = _r0.Read(ref reader);
            // A null read leaves Outcome as the constructor set it; an empty string is non-null
            // and is assigned.
            if (__v0 != null) result.Outcome = __v0;
            var __v1 = _r1.Read(ref reader);
            if (__v1 != null) result.Platform = __v1;
            return result;
        }
    }
}
#nullable disable
