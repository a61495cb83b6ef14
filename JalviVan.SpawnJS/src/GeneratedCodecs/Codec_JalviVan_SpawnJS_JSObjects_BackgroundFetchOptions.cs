/*
 * Carries BackgroundFetchOptions over a JSTape as three optional members: the Title string, the
 * Icons sequence of IconInfo and the nullable long DownloadTotal. WriteMembers walks them in
 * name-list order and marks each null one absent, and ReadMembers walks the same order through the
 * _r readers whose schemas ReadMemberSchemas returns. Keeping the names, writes, schemas and reads
 * in step is what lets each slot find its property.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_BackgroundFetchOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.BackgroundFetchOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        /// <summary>
        /// Icons is typed as IEnumerable&lt;IconInfo&gt;, so the writer accepts any sequence and
        /// the read result is assigned as that interface type.
        /// </summary>
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.IconInfo>> _w1 = new();
        private readonly JSPocoMember<long?> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.IEnumerable<global::JalviVan.SpawnJS.JSObjects.IconInfo>> _r1 = new();
        private readonly JSPocoMember<long?> _r2 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_BackgroundFetchOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Title"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Icons"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DownloadTotal") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Title"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Icons"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("DownloadTotal") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.BackgroundFetchOptions value)
        {
            var title = value.Title;
            // Only a null Title is absent; an empty string is not null and is written through _w0.
            if (title == null) { tape.WriteAbsent(); } else { _w0.Write(tape, title); }
            var icons = value.Icons;
            // The null check tests the reference itself; an empty Icons sequence is not null and
            // still goes through _w1.
            if (icons == null) { tape.WriteAbsent(); } else { _w1.Write(tape, icons); }
            var downloadTotal = value.DownloadTotal;
            // DownloadTotal is last, so its null branch returns at once instead of taking an else.
            if (downloadTotal == null) { tape.WriteAbsent(); return; }
            _w2.Write(tape, downloadTotal);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            // The three schemas follow the write order so each reader meets the member
            // WriteMembers put in that position.
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.BackgroundFetchOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.BackgroundFetchOptions();
            var __v0 = _r0.Read(ref reader);
            if (__v0 != null) result.Title = __v0;
            var __v1 = _r1.Read(ref reader);
            // A null read leaves Icons untouched on the new instance.
            if (__v1 != null) result.Icons = __v1;
            var __v2 = _r2.Read(ref reader);
            // DownloadTotal is a long?, so a present 0 is stored, while a missing value leaves the
            // property as constructed.
            if (__v2 != null) result.DownloadTotal = __v2;
            return result;
        }
    }
}
#nullable disable
