/*
 * Converts a GPUBindGroupLayoutEntry to and from a tape as seven positional members: binding,
 * visibility, then five optional layout objects. The base constructor receives the write and read
 * name lists. WriteMembers emits one tape entry per name in that order, and ReadMemberSchemas and
 * ReadMembers consume them in the same order. So the i-th name, the i-th _w/_r field and the i-th
 * write or read call must stay aligned, and reordering or adding a member means editing all four
 * places together.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUBindGroupLayoutEntry : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUBindGroupLayoutEntry>
    {
        /// <summary>
        /// Writer-side members, one per slot in name order; _r0 to _r6 below mirror them for
        /// reading, so writing and reading each use their own JSPocoMember instance.
        /// </summary>
        private readonly JSPocoMember<uint> _w0 = new();
        private readonly JSPocoMember<uint> _w1 = new();
        private readonly JSPocoMember<GPUBufferBindingLayout> _w2 = new();
        private readonly JSPocoMember<GPUSamplerBindingLayout> _w3 = new();
        private readonly JSPocoMember<GPUTextureBindingLayout> _w4 = new();
        private readonly JSPocoMember<GPUStorageTextureBindingLayout> _w5 = new();
        private readonly JSPocoMember<GPUExternalTextureBindingLayout> _w6 = new();
        private readonly JSPocoMember<uint> _r0 = new();
        private readonly JSPocoMember<uint> _r1 = new();
        private readonly JSPocoMember<GPUBufferBindingLayout> _r2 = new();
        private readonly JSPocoMember<GPUSamplerBindingLayout> _r3 = new();
        private readonly JSPocoMember<GPUTextureBindingLayout> _r4 = new();
        private readonly JSPocoMember<GPUStorageTextureBindingLayout> _r5 = new();
        private readonly JSPocoMember<GPUExternalTextureBindingLayout> _r6 = new();
        /// <summary>
        /// Both lists are built the same way; the camel-case policy turns, for example,
        /// "StorageTexture" into "storageTexture" and "Binding" into "binding".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUBindGroupLayoutEntry() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Binding"), JsonNamingPolicy.CamelCase.ConvertName("Visibility"), JsonNamingPolicy.CamelCase.ConvertName("Buffer"), JsonNamingPolicy.CamelCase.ConvertName("Sampler"), JsonNamingPolicy.CamelCase.ConvertName("Texture"), JsonNamingPolicy.CamelCase.ConvertName("StorageTexture"), JsonNamingPolicy.CamelCase.ConvertName("ExternalTexture") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Binding"), JsonNamingPolicy.CamelCase.ConvertName("Visibility"), JsonNamingPolicy.CamelCase.ConvertName("Buffer"), JsonNamingPolicy.CamelCase.ConvertName("Sampler"), JsonNamingPolicy.CamelCase.ConvertName("Texture"), JsonNamingPolicy.CamelCase.ConvertName("StorageTexture"), JsonNamingPolicy.CamelCase.ConvertName("ExternalTexture") }) { }
        /// <summary>
        /// Binding and Visibility are plain uints and are always written. Each layout reference
        /// that is null goes to WriteAbsent instead, so every one of the seven blocks makes exactly
        /// one tape call, in name-list order.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUBindGroupLayoutEntry value)
        {
            { _w0.Write(tape, value.Binding); }
            { _w1.Write(tape, value.Visibility); }
            { var __v = value.Buffer; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Sampler; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.Texture; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.StorageTexture; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
            { var __v = value.ExternalTexture; if (__v is null) { tape.WriteAbsent(); } else { _w6.Write(tape, __v); } }
        }
        /// <summary>
        /// Schemas come from the reader-side members in the same order as the read names.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema };
        /// <summary>
        /// Starts from a default-constructed entry. A null read for any layout leaves that property
        /// as the constructor set it, while Binding and Visibility take the read value directly.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPUBindGroupLayoutEntry ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.GPUBindGroupLayoutEntry();
            { value.Binding = _r0.Read(ref reader); }
            { value.Visibility = _r1.Read(ref reader); }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.Buffer = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Sampler = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.Texture = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.StorageTexture = __raw; } }
            { var __raw = _r6.Read(ref reader); if (__raw is not null) { value.ExternalTexture = __raw; } }
            return value;
        }
    }
}
