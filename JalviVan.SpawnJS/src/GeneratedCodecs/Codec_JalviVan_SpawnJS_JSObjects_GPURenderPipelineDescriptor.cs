/*
 * Converts a GPURenderPipelineDescriptor to and from a tape as seven positional members: vertex,
 * primitive, depthStencil, multisample, fragment, layout and label. WriteMembers and ReadMembers
 * walk those names in one fixed order and treat every member as optional. So the literal name
 * arrays, the _w/_r fields and both call sequences must be edited together.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPURenderPipelineDescriptor : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPURenderPipelineDescriptor>
    {
        /// <summary>
        /// Writer-side members indexed by position in the name list; _r0 to _r6 are the reader-side
        /// counterparts of the same types.
        /// </summary>
        private readonly JSPocoMember<GPUVertexState> _w0 = new();
        private readonly JSPocoMember<GPUPrimitiveState> _w1 = new();
        private readonly JSPocoMember<GPUDepthStencilState> _w2 = new();
        private readonly JSPocoMember<GPUMultisampleState> _w3 = new();
        private readonly JSPocoMember<GPUFragmentState> _w4 = new();
        /// <summary>
        /// Layout is a three-way union of a pipeline layout object, an auto-layout mode, or a
        /// string.
        /// </summary>
        private readonly JSPocoMember<Union<GPUPipelineLayout, GPUAutoLayoutMode, string>> _w5 = new();
        private readonly JSPocoMember<string> _w6 = new();
        private readonly JSPocoMember<GPUVertexState> _r0 = new();
        private readonly JSPocoMember<GPUPrimitiveState> _r1 = new();
        private readonly JSPocoMember<GPUDepthStencilState> _r2 = new();
        private readonly JSPocoMember<GPUMultisampleState> _r3 = new();
        private readonly JSPocoMember<GPUFragmentState> _r4 = new();
        private readonly JSPocoMember<Union<GPUPipelineLayout, GPUAutoLayoutMode, string>> _r5 = new();
        private readonly JSPocoMember<string> _r6 = new();
        /// <summary>
        /// Names are literal camel-case strings, not policy-converted, and the read list repeats
        /// the write list exactly.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPURenderPipelineDescriptor() : base(new[] { "vertex", "primitive", "depthStencil", "multisample", "fragment", "layout", "label" }, new[] { "vertex", "primitive", "depthStencil", "multisample", "fragment", "layout", "label" }) { }
        /// <summary>
        /// Even Vertex is null-checked: a null Vertex is written with WriteAbsent like any other
        /// member, and each block makes exactly one tape call.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPURenderPipelineDescriptor value)
        {
            { var __v = value.Vertex; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.Primitive; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.DepthStencil; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.Multisample; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.Fragment; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.Layout; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
            { var __v = value.Label; if (__v is null) { tape.WriteAbsent(); } else { _w6.Write(tape, __v); } }
        }
        /// <summary>
        /// Schema order matches the read names, so _r5 supplies the schema for layout and _r6 for
        /// label.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema };
        /// <summary>
        /// A null read for any of the seven leaves that property at the value set by the
        /// parameterless constructor.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPURenderPipelineDescriptor ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.GPURenderPipelineDescriptor();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Vertex = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.Primitive = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.DepthStencil = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.Multisample = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.Fragment = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.Layout = __raw; } }
            { var __raw = _r6.Read(ref reader); if (__raw is not null) { value.Label = __raw; } }
            return value;
        }
    }
}
