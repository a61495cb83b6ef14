/*
 * Converts BackgroundFetchMatchOptions to and from a JSTape as three optional nullable booleans:
 * ignoreSearch, ignoreMethod and ignoreVary. WriteMembers emits them in that order with one tape
 * call per member, and ReadMembers reads them back in the same order through the _r fields whose
 * schemas ReadMemberSchemas lists. The two name arrays, the write calls, the schema array and the
 * read calls all share one order, and the writes pass no names, so position is the only thing that
 * ties a slot to its member.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_BackgroundFetchMatchOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.BackgroundFetchMatchOptions>
    {
        /// <summary>
        /// Writers _w0 to _w2 serve WriteMembers; the readers of the same index serve
        /// ReadMemberSchemas and ReadMembers.
        /// </summary>
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<bool?> _w1 = new();
        private readonly JSPocoMember<bool?> _w2 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<bool?> _r1 = new();
        private readonly JSPocoMember<bool?> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_BackgroundFetchMatchOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IgnoreSearch"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IgnoreMethod"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IgnoreVary") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IgnoreSearch"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IgnoreMethod"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("IgnoreVary") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.BackgroundFetchMatchOptions value)
        {
            var ignoreSearch = value.IgnoreSearch;
            // Each member gets exactly one tape call, WriteAbsent when null and its writer
            // otherwise, so a null IgnoreSearch does not shift ignoreMethod into its slot.
            if (ignoreSearch == null) { tape.WriteAbsent(); } else { _w0.Write(tape, ignoreSearch); }
            var ignoreMethod = value.IgnoreMethod;
            if (ignoreMethod == null) { tape.WriteAbsent(); } else { _w1.Write(tape, ignoreMethod); }
            var ignoreVary = value.IgnoreVary;
            // The last member returns after WriteAbsent instead of using an else; the effect is
            // the same.
            if (ignoreVary == null) { tape.WriteAbsent(); return; }
            _w2.Write(tape, ignoreVary);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            // The schema order must match ReadMembers' read order: _r0, _r1, _r2.
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.BackgroundFetchMatchOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.BackgroundFetchMatchOptions();
            var __v0 = _r0.Read(ref reader);
            // Properties are only assigned when a value came back; for example, if only ignoreVary
            // was present, IgnoreSearch and IgnoreMethod keep their initial values.
            if (__v0 != null) result.IgnoreSearch = __v0;
            var __v1 = _r1.Read(ref reader);
            if (__v1 != null) result.IgnoreMethod = __v1;
            var __v2 = _r2.Read(ref reader);
            if (__v2 != null) result.IgnoreVary = __v2;
            return result;
        }
    }
}
#nullable disable
