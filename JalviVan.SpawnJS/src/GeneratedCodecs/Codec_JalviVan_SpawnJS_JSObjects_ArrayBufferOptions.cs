/*
 * Moves an ArrayBufferOptions across a JSTape as its single optional member MaxByteLength, a
 * nullable long named "maxByteLength". WriteMembers pushes it through _w0 or marks it absent,
 * ReadMemberSchemas hands the base class _r0's schema, and ReadMembers reads the value back
 * through _r0 from that same single slot.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ArrayBufferOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ArrayBufferOptions>
    {
        private readonly JSPocoMember<long?> _w0 = new();
        private readonly JSPocoMember<long?> _r0 = new();
        /// <summary>
        /// The first array names the written members and the second the read ones; ConvertName
        /// turns "MaxByteLength" into "maxByteLength".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ArrayBufferOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MaxByteLength") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("MaxByteLength") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ArrayBufferOptions value)
        {
            var maxByteLength = value.MaxByteLength;
            // A null MaxByteLength is marked with WriteAbsent rather than written as a value; a
            // present 0 is not null and goes through _w0.
            if (maxByteLength == null) { tape.WriteAbsent(); return; }
            _w0.Write(tape, maxByteLength);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.ArrayBufferOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.ArrayBufferOptions();
            var __v0 = _r0.Read(ref reader);
            // A null read leaves MaxByteLength at whatever the new instance starts with.
            if (__v0 != null) result.MaxByteLength = __v0;
            return result;
        }
    }
}
#nullable disable
