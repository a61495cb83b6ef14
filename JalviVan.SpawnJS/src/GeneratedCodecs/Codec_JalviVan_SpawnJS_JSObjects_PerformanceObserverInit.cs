/*
 * Converts a PerformanceObserverInit object to and from the tape format. It covers Type as a
 * string, EntryTypes as a string array and Buffered as a nullable flag, each written as absent
 * when null. Reads fill a new object in the same order, and ReadMemberSchemas reports the three
 * read schemas in that order as well.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PerformanceObserverInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.PerformanceObserverInit>
    {
        private readonly JSPocoMember<string> _w0 = new();
        /// <summary>
        /// Only a null array is treated as absent. An empty string[] is not null, so it is passed
        /// to _w1.Write like any other array.
        /// </summary>
        private readonly JSPocoMember<string[]> _w1 = new();
        private readonly JSPocoMember<Nullable<bool>> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string[]> _r1 = new();
        private readonly JSPocoMember<Nullable<bool>> _r2 = new();
        /// <summary>
        /// The names become "type", "entryTypes" and "buffered", and their position must match
        /// slots 0, 1 and 2 of the members above.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_PerformanceObserverInit() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Type"), JsonNamingPolicy.CamelCase.ConvertName("EntryTypes"), JsonNamingPolicy.CamelCase.ConvertName("Buffered") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Type"), JsonNamingPolicy.CamelCase.ConvertName("EntryTypes"), JsonNamingPolicy.CamelCase.ConvertName("Buffered") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.PerformanceObserverInit value)
        {
            { var __v = value.Type; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.EntryTypes; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Buffered; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.PerformanceObserverInit ReadMembers(ref JSTapeReader reader)
        {
            // Properties whose read member returns null keep the values set by the parameterless
            // constructor.
            var value = new global::JalviVan.SpawnJS.JSObjects.PerformanceObserverInit();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Type = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.EntryTypes = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Buffered = __raw; } }
            return value;
        }
    }
}
