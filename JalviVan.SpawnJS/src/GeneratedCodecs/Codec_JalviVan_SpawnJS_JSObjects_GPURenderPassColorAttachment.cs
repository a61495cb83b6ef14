/*
 * Converts a GPURenderPassColorAttachment to and from a tape as six positional members: view,
 * depthSlice, resolveTarget, clearValue, loadOp and storeOp. Every member is optional and follows
 * one pattern: absent is written for null, and assignment is skipped for a null read. So the i-th
 * name, the i-th _w/_r field and the i-th call in WriteMembers and ReadMembers must stay aligned.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPURenderPassColorAttachment : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPURenderPassColorAttachment>
    {
        /// <summary>
        /// View and ResolveTarget share the union type of texture view or texture but use separate
        /// member instances, slot 0 and slot 2.
        /// </summary>
        private readonly JSPocoMember<Union<GPUTextureView, GPUTexture>> _w0 = new();
        /// <summary>
        /// DepthSlice is a nullable uint, so a zero slice is a value and is written, while null is
        /// written as absent.
        /// </summary>
        private readonly JSPocoMember<uint?> _w1 = new();
        private readonly JSPocoMember<Union<GPUTextureView, GPUTexture>> _w2 = new();
        private readonly JSPocoMember<GPUColorDict> _w3 = new();
        private readonly JSPocoMember<string> _w4 = new();
        private readonly JSPocoMember<string> _w5 = new();
        private readonly JSPocoMember<Union<GPUTextureView, GPUTexture>> _r0 = new();
        private readonly JSPocoMember<uint?> _r1 = new();
        private readonly JSPocoMember<Union<GPUTextureView, GPUTexture>> _r2 = new();
        private readonly JSPocoMember<GPUColorDict> _r3 = new();
        private readonly JSPocoMember<string> _r4 = new();
        private readonly JSPocoMember<string> _r5 = new();
        /// <summary>
        /// Camel-case conversion maps, for example, "ResolveTarget" to "resolveTarget" and "LoadOp"
        /// to "loadOp"; both lists are identical.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPURenderPassColorAttachment() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("View"), JsonNamingPolicy.CamelCase.ConvertName("DepthSlice"), JsonNamingPolicy.CamelCase.ConvertName("ResolveTarget"), JsonNamingPolicy.CamelCase.ConvertName("ClearValue"), JsonNamingPolicy.CamelCase.ConvertName("LoadOp"), JsonNamingPolicy.CamelCase.ConvertName("StoreOp") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("View"), JsonNamingPolicy.CamelCase.ConvertName("DepthSlice"), JsonNamingPolicy.CamelCase.ConvertName("ResolveTarget"), JsonNamingPolicy.CamelCase.ConvertName("ClearValue"), JsonNamingPolicy.CamelCase.ConvertName("LoadOp"), JsonNamingPolicy.CamelCase.ConvertName("StoreOp") }) { }
        /// <summary>
        /// Each of the six blocks makes exactly one tape call, either WriteAbsent for null or the
        /// slot's Write, which keeps the call count equal to the name count.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPURenderPassColorAttachment value)
        {
            { var __v = value.View; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.DepthSlice; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.ResolveTarget; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.ClearValue; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.LoadOp; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.StoreOp; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
        }
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };
        /// <summary>
        /// LoadOp and StoreOp are plain strings here, so an empty string read is not null and is
        /// assigned, while a null read keeps the constructor default.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPURenderPassColorAttachment ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.GPURenderPassColorAttachment();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.View = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.DepthSlice = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.ResolveTarget = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.ClearValue = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.LoadOp = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.StoreOp = __raw; } }
            return value;
        }
    }
}
