/*
 * Converts a GPUShaderModuleDescriptor to and from a tape as two positional string members, code
 * then label, both optional.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUShaderModuleDescriptor : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUShaderModuleDescriptor>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        /// <summary>
        /// "Code" is converted by the camel-case policy to "code", while "label" is given
        /// literally; both lists match.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUShaderModuleDescriptor() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Code"), "label" }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Code"), "label" }) { }
        /// <summary>
        /// A null Code or Label is written with WriteAbsent; an empty string is not null and is
        /// written as a value.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUShaderModuleDescriptor value)
        {
            { var __v = value.Code; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Label; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema };
        /// <summary>
        /// Each string is assigned only when the read result is not null; otherwise the constructor
        /// default remains.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPUShaderModuleDescriptor ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.GPUShaderModuleDescriptor();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Code = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Label = __raw; } }
            return value;
        }
    }
}
