/*
 * Converts a GPUPipelineLayoutDescriptor to and from a tape as two positional members,
 * bindGroupLayouts then label, with matching write and read order.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUPipelineLayoutDescriptor : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUPipelineLayoutDescriptor>
    {
        private readonly JSPocoMember<IEnumerable<GPUBindGroupLayout>> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<IEnumerable<GPUBindGroupLayout>> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        public Codec_JalviVan_SpawnJS_JSObjects_GPUPipelineLayoutDescriptor() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("BindGroupLayouts"), "label" }, new[] { JsonNamingPolicy.CamelCase.ConvertName("BindGroupLayouts"), "label" }) { }
        /// <summary>
        /// A null BindGroupLayouts sequence is written as absent, but an empty sequence is not null
        /// and goes to _w0 as a value; the same split holds for a null versus empty Label.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUPipelineLayoutDescriptor value)
        {
            { var __v = value.BindGroupLayouts; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Label; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };
        /// <summary>
        /// Each read result replaces the default only when it is not null, so a null read leaves
        /// BindGroupLayouts as the constructor set it.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPUPipelineLayoutDescriptor ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.GPUPipelineLayoutDescriptor();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.BindGroupLayouts = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Label = __raw; } }
            return value;
        }
    }
}
