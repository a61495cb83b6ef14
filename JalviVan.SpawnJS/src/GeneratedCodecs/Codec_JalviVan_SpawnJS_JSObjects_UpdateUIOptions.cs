/*
 * Moves UpdateUIOptions across a JSTape as two optional members: Icons, a List of IconInfo, then
 * the Title string. WriteMembers marks a null member absent and writes the other through its _w
 * field, and ReadMembers reads both in the same order through the _r fields whose schemas
 * ReadMemberSchemas returns. Each member keeps its position across the name arrays, writes,
 * schemas and reads.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_UpdateUIOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.UpdateUIOptions>
    {
        /// <summary>
        /// Icons is a concrete List&lt;IconInfo&gt; in both directions.
        /// </summary>
        private readonly JSPocoMember<global::System.Collections.Generic.List<global::JalviVan.SpawnJS.JSObjects.IconInfo>> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<global::System.Collections.Generic.List<global::JalviVan.SpawnJS.JSObjects.IconInfo>> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_UpdateUIOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Icons"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Title") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Icons"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Title") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.UpdateUIOptions value)
        {
            var icons = value.Icons;
            // Only a null list is absent; an empty list is written through _w0.
            if (icons == null) { tape.WriteAbsent(); } else { _w0.Write(tape, icons); }
            var title = value.Title;
            if (title == null) { tape.WriteAbsent(); return; }
            _w1.Write(tape, title);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            // The Icons schema comes first to match the order WriteMembers used.
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.UpdateUIOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.UpdateUIOptions();
            var __v0 = _r0.Read(ref reader);
            // A null result leaves the property unchanged on the new instance.
            if (__v0 != null) result.Icons = __v0;
            var __v1 = _r1.Read(ref reader);
            if (__v1 != null) result.Title = __v1;
            return result;
        }
    }
}
#nullable disable
