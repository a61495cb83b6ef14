/*
 * Converts a ReadableStreamGetReaderOptions object, whose single member Mode is sent as "mode", to
 * and from the tape format. A null Mode is written as absent.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ReadableStreamGetReaderOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ReadableStreamGetReaderOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _r0 = new();
        /// <summary>
        /// The single name lines up with slot 0 of the write and read members, and of the schema
        /// array.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_ReadableStreamGetReaderOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Mode") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Mode") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ReadableStreamGetReaderOptions value)
        {
            { var __v = value.Mode; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.ReadableStreamGetReaderOptions ReadMembers(ref JSTapeReader reader)
        {
            // If _r0 returns null, Mode is not assigned and keeps its constructor value.
            var value = new global::JalviVan.SpawnJS.JSObjects.ReadableStreamGetReaderOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Mode = __raw; } }
            return value;
        }
    }
}
