/*
 * Maps a GPUBindGroupLayoutDescriptor to and from a JSTape as two slots, Entries then Label. Each
 * slot is written as a value or an absent marker.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUBindGroupLayoutDescriptor : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUBindGroupLayoutDescriptor>
    {
        private readonly JSPocoMember<IEnumerable<GPUBindGroupLayoutEntry>> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<IEnumerable<GPUBindGroupLayoutEntry>> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        /// <summary>
        /// These names are literal strings and are not run through ConvertName. They match what
        /// camel-casing Entries and Label would give, and must stay in the same order as the
        /// fields.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUBindGroupLayoutDescriptor() : base(new[] { "entries", "label" }, new[] { "entries", "label" }) { }
        /// <summary>
        /// A null Entries is written as absent, but an empty sequence is written as a value.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUBindGroupLayoutDescriptor value)
        {
            { var __v = value.Entries; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Label; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };
        public override global::JalviVan.SpawnJS.JSObjects.GPUBindGroupLayoutDescriptor ReadMembers(ref JSTapeReader reader)
        {
            // Null reads leave the constructed Entries and Label untouched.
            var value = new global::JalviVan.SpawnJS.JSObjects.GPUBindGroupLayoutDescriptor();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Entries = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Label = __raw; } }
            return value;
        }
    }
}
