/*
 * Moves BarcodeDetectorOptions across a JSTape as a single optional member, the Formats list of
 * strings named "formats". WriteMembers writes it through _w0 or marks it absent, and ReadMembers
 * reads it back through _r0, whose schema is the one entry ReadMemberSchemas returns.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_BarcodeDetectorOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.BarcodeDetectorOptions>
    {
        /// <summary>
        /// Formats travels as a List&lt;string&gt; in both directions.
        /// </summary>
        private readonly JSPocoMember<global::System.Collections.Generic.List<string>> _w0 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.List<string>> _r0 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_BarcodeDetectorOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Formats") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Formats") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.BarcodeDetectorOptions value)
        {
            var formats = value.Formats;
            // Only a null list is absent; an empty list is still written through _w0 as a value.
            if (formats == null) { tape.WriteAbsent(); return; }
            _w0.Write(tape, formats);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.BarcodeDetectorOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.BarcodeDetectorOptions();
            var __v0 = _r0.Read(ref reader);
            // If the read yields null, Formats keeps the value the new instance started with.
            if (__v0 != null) result.Formats = __v0;
            return result;
        }
    }
}
#nullable disable
