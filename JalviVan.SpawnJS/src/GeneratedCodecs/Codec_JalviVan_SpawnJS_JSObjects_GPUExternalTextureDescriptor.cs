/*
 * Converts a GPUExternalTextureDescriptor to and from a tape as three positional members: a source
 * union of HTMLVideoElement or VideoFrame, a color-space enum string, and a label. Writing and
 * reading follow the same order, and every member is optional: null becomes absent on write, and a
 * null read leaves the property untouched.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUExternalTextureDescriptor : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUExternalTextureDescriptor>
    {
        private readonly JSPocoMember<Union<HTMLVideoElement, VideoFrame>> _w0 = new();
        private readonly JSPocoMember<EnumString<PredefinedColorSpace>> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<Union<HTMLVideoElement, VideoFrame>> _r0 = new();
        private readonly JSPocoMember<EnumString<PredefinedColorSpace>> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        /// <summary>
        /// Source and ColorSpace go through the camel-case policy, giving "source" and
        /// "colorSpace", while "label" is given literally; all three end up in the same camel-case
        /// style.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUExternalTextureDescriptor() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Source"), JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"), "label" }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Source"), JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"), "label" }) { }
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUExternalTextureDescriptor value)
        {
            { var __v = value.Source; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.ColorSpace; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.Label; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
        /// <summary>
        /// Each property is assigned only when its read result is not null, so the defaults from
        /// the parameterless constructor stay for anything that reads as null.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPUExternalTextureDescriptor ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.GPUExternalTextureDescriptor();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Source = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.ColorSpace = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Label = __raw; } }
            return value;
        }
    }
}
