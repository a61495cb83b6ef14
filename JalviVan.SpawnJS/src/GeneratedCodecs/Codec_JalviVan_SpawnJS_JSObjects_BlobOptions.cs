/*
 * Serializes BlobOptions to a JSTape and back as two optional strings, Type then Endings, named
 * "type" and "endings". WriteMembers handles them in that order, ReadMemberSchemas lists _r0 then
 * _r1, and ReadMembers reads in that same order, so a slot belongs to a property only by its
 * position.
 */
using System;
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Runtime.InteropServices.JavaScript;
#nullable enable
namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_BlobOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.BlobOptions>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        /// <summary>
        /// Both name arrays hold the same two names in the same order as the writes and reads
        /// below.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_BlobOptions() : base(
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Type"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Endings") },
            new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Type"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Endings") }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.BlobOptions value)
        {
            var type = value.Type;
            // Only null is absent; an empty Type string is not null and is written through _w0.
            if (type == null) { tape.WriteAbsent(); } else { _w0.Write(tape, type); }
            var endings = value.Endings;
            // A null Endings still takes its own WriteAbsent call, so two members always produce
            // two tape calls.
            if (endings == null) { tape.WriteAbsent(); return; }
            _w1.Write(tape, endings);
        }
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema };
        }
        public override global::JalviVan.SpawnJS.JSObjects.BlobOptions ReadMembers(ref JSTapeReader reader)
        {
            var result = new global::JalviVan.SpawnJS.JSObjects.BlobOptions();
            var __v0 = _r0.Read(ref reader);
            if (__v0 != null) result.Type = __v0;
            var __v1 = _r1.Read(ref reader);
            // Each property is set only when its read is non-null, so input with only type present
            // leaves Endings as constructed.
            if (__v1 != null) result.Endings = __v1;
            return result;
        }
    }
}
#nullable disable
