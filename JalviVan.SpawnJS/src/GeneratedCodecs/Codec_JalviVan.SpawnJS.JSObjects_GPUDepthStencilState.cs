/*
 * Converts GPUDepthStencilState objects to and from a JSTape. WriteMembers pushes the ten
 * properties in a fixed order, and ReadMembers pulls them back in that same order into a new
 * instance. The constructor gives the base class two identical lists of camelCase member names,
 * and ReadMemberSchemas lists the read-side schemas. Position i means the same property in every
 * one of these lists, in the writes and in the reads, so they must change together. The _w fields
 * are used only for writing, and the _r fields only for reading and schemas.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUDepthStencilState : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GPUDepthStencilState>
    {
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Nullable<bool>> _w2 = new JSPocoMember<System.Nullable<bool>>();
        private readonly JSPocoMember<int> _w3 = new JSPocoMember<int>();
        private readonly JSPocoMember<float> _w4 = new JSPocoMember<float>();
        private readonly JSPocoMember<float> _w5 = new JSPocoMember<float>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUStencilFaceState> _w6 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUStencilFaceState>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUStencilFaceState> _w7 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUStencilFaceState>();
        private readonly JSPocoMember<uint> _w8 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _w9 = new JSPocoMember<uint>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();
        private readonly JSPocoMember<System.Nullable<bool>> _r2 = new JSPocoMember<System.Nullable<bool>>();
        private readonly JSPocoMember<int> _r3 = new JSPocoMember<int>();
        private readonly JSPocoMember<float> _r4 = new JSPocoMember<float>();
        private readonly JSPocoMember<float> _r5 = new JSPocoMember<float>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUStencilFaceState> _r6 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUStencilFaceState>();
        private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUStencilFaceState> _r7 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.GPUStencilFaceState>();
        private readonly JSPocoMember<uint> _r8 = new JSPocoMember<uint>();
        private readonly JSPocoMember<uint> _r9 = new JSPocoMember<uint>();

        /// <summary>
        /// Index order starts with format at 0 and ends with stencilWriteMask at 9, matching _w0 to
        /// _w9 and _r0 to _r9.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUDepthStencilState()
            : base(new string[] { "format", "depthCompare", "depthWriteEnabled", "depthBias", "depthBiasSlopeScale", "depthBiasClamp", "stencilFront", "stencilBack", "stencilReadMask", "stencilWriteMask" },
                   new string[] { "format", "depthCompare", "depthWriteEnabled", "depthBias", "depthBiasSlopeScale", "depthBiasClamp", "stencilFront", "stencilBack", "stencilReadMask", "stencilWriteMask" })
        {
        }

        /// <summary>
        /// value must not be null, because its properties are read without a check. Each member
        /// leads to exactly one tape call. A null Format goes to tape.WriteNull. A null
        /// DepthCompare, DepthWriteEnabled, StencilFront or StencilBack goes to tape.WriteAbsent.
        /// </summary>
        public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GPUDepthStencilState value)
        {
            { var v = value.Format; if (v == null) tape.WriteNull(); else _w0.Write(tape, v); }
            { var v = value.DepthCompare; if (v == null) tape.WriteAbsent(); else _w1.Write(tape, v); }
            { var v = value.DepthWriteEnabled; if (v == null) tape.WriteAbsent(); else _w2.Write(tape, v); }
            // DepthBias, the two floats and the two uint masks are value types with no null case,
            // so they are written directly; a zero still goes through Write.
            _w3.Write(tape, value.DepthBias);
            _w4.Write(tape, value.DepthBiasSlopeScale);
            _w5.Write(tape, value.DepthBiasClamp);
            { var v = value.StencilFront; if (v == null) tape.WriteAbsent(); else _w6.Write(tape, v); }
            { var v = value.StencilBack; if (v == null) tape.WriteAbsent(); else _w7.Write(tape, v); }
            _w8.Write(tape, value.StencilReadMask);
            _w9.Write(tape, value.StencilWriteMask);
        }

        /// <summary>
        /// Schemas come from the _r helpers in index order 0 to 9, which is the order ReadMembers
        /// reads in.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas()
        {
            return new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema };
        }

        /// <summary>
        /// Only non-null reads are assigned, so a null result leaves the property at whatever the
        /// parameterless constructor gave it.
        /// </summary>
        public override JalviVan.SpawnJS.JSObjects.GPUDepthStencilState ReadMembers(ref JSTapeReader reader)
        {
            var o = new JalviVan.SpawnJS.JSObjects.GPUDepthStencilState();
            { var v = _r0.Read(ref reader); if (v != null) o.Format = v; }
            { var v = _r1.Read(ref reader); if (v != null) o.DepthCompare = v; }
            { var v = _r2.Read(ref reader); if (v != null) o.DepthWriteEnabled = v; }
            // Value-type members are assigned unconditionally from whatever their helper returns.
            o.DepthBias = _r3.Read(ref reader);
            o.DepthBiasSlopeScale = _r4.Read(ref reader);
            o.DepthBiasClamp = _r5.Read(ref reader);
            { var v = _r6.Read(ref reader); if (v != null) o.StencilFront = v; }
            { var v = _r7.Read(ref reader); if (v != null) o.StencilBack = v; }
            o.StencilReadMask = _r8.Read(ref reader);
            o.StencilWriteMask = _r9.Read(ref reader);
            return o;
        }
    }
}
