/*
 * Converts a GPUStencilFaceState to and from a tape as four positional members: compare, failOp,
 * depthFailOp and passOp. Each is optional and handled by the same null-to-absent write and
 * null-skipping read, in one shared order.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUStencilFaceState : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUStencilFaceState>
    {
        /// <summary>
        /// Compare is an enum-string wrapper, while the three operation members at slots 1 to 3 are
        /// plain strings.
        /// </summary>
        private readonly JSPocoMember<EnumString<GPUCompareFunction>> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<string> _w2 = new();
        private readonly JSPocoMember<string> _w3 = new();
        private readonly JSPocoMember<EnumString<GPUCompareFunction>> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<string> _r2 = new();
        private readonly JSPocoMember<string> _r3 = new();
        /// <summary>
        /// The camel-case policy gives "compare", "failOp", "depthFailOp" and "passOp"; the write
        /// and read lists are identical.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUStencilFaceState() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Compare"), JsonNamingPolicy.CamelCase.ConvertName("FailOp"), JsonNamingPolicy.CamelCase.ConvertName("DepthFailOp"), JsonNamingPolicy.CamelCase.ConvertName("PassOp") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Compare"), JsonNamingPolicy.CamelCase.ConvertName("FailOp"), JsonNamingPolicy.CamelCase.ConvertName("DepthFailOp"), JsonNamingPolicy.CamelCase.ConvertName("PassOp") }) { }
        /// <summary>
        /// Four blocks, each making exactly one tape call: WriteAbsent for a null member, the
        /// slot's Write otherwise.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUStencilFaceState value)
        {
            { var __v = value.Compare; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.FailOp; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.DepthFailOp; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.PassOp; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
        }
        /// <summary>
        /// Schema positions 0 to 3 line up with the read names above.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
        /// <summary>
        /// Only non-null reads are assigned, so a null read leaves an operation at its constructor
        /// default, while an empty string is assigned.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPUStencilFaceState ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.GPUStencilFaceState();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.Compare = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.FailOp = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.DepthFailOp = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.PassOp = __raw; } }
            return value;
        }
    }
}
