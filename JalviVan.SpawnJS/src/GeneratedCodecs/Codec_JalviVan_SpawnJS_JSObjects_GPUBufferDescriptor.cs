/*
 * Converts a GPUBufferDescriptor to and from a tape as four positional members named by literal
 * camel-case strings: mappedAtCreation, size, usage and label. WriteMembers and ReadMembers walk
 * the same order, so the name arrays, the _w/_r fields and the call order must change together.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUBufferDescriptor : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUBufferDescriptor>
    {
        private readonly JSPocoMember<bool?> _w0 = new();
        private readonly JSPocoMember<ulong> _w1 = new();
        private readonly JSPocoMember<GPUBufferUsage?> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();
        private readonly JSPocoMember<bool?> _r0 = new();
        private readonly JSPocoMember<ulong> _r1 = new();
        private readonly JSPocoMember<GPUBufferUsage?> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();
        /// <summary>
        /// Names are spelled out directly here rather than passed through the naming policy, and
        /// the read list is identical to the write list.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUBufferDescriptor() : base(new[] { "mappedAtCreation", "size", "usage", "label" }, new[] { "mappedAtCreation", "size", "usage", "label" }) { }
        /// <summary>
        /// Size is a non-nullable ulong and is always written. MappedAtCreation, Usage and Label
        /// each go to WriteAbsent only when null, so a false MappedAtCreation is still written as a
        /// value.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUBufferDescriptor value)
        {
            { var __v = value.MappedAtCreation; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { _w1.Write(tape, value.Size); }
            { var __v = value.Usage; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Label; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.GPUBufferDescriptor ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.GPUBufferDescriptor();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.MappedAtCreation = __raw; } }
            { value.Size = _r1.Read(ref reader); }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Usage = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Label = __raw; } }
            return value;
        }
    }
}
