/*
 * Converts a ReportingObserverOptions to and from a JSTape as two members, the string array Types
 * first and the nullable Buffered flag second. The same camelCase names, "types" and "buffered",
 * go to the base codec as both name lists. The write fields, the read schemas and the read calls
 * all follow that order.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ReportingObserverOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.ReportingObserverOptions>
    {
        private readonly JSPocoMember<string[]> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<string[]> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_ReportingObserverOptions() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Types"), JsonNamingPolicy.CamelCase.ConvertName("Buffered") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Types"), JsonNamingPolicy.CamelCase.ConvertName("Buffered") }) { }
        /// <summary>
        /// Buffered is a bool?, so the null check tests for a missing value. A Buffered of false is
        /// still written as false, not as absent.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.ReportingObserverOptions value)
        {
            { var __v = value.Types; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Buffered; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.ReportingObserverOptions ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.ReportingObserverOptions();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Types = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Buffered = __raw; } }
            return value;
        }
    }
}
