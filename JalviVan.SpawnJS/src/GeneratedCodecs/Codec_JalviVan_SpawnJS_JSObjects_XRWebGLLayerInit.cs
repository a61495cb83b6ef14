// SpawnJS — Codec_JalviVan_SpawnJS_JSObjects_XRWebGLLayerInit
#nullable enable
#pragma warning disable CS8618

using JalviVan.SpawnJS.JSObjects;
using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    using System.Text.Json.Serialization;

    /// <summary>
    /// Encodes and decodes XRWebGLLayerInit as six members matched by position: five bools and one
    /// float. None of the slots is nullable, so this codec has no absent or null handling and every
    /// member is always present. The name arrays, the slots and the write and read order all follow
    /// the same sequence.
    /// </summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRWebGLLayerInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRWebGLLayerInit>
    {
        // value slots in original-schema order
        private readonly JSPocoMember<bool> _w0 = new();
        private readonly JSPocoMember<bool> _w1 = new();
        private readonly JSPocoMember<bool> _w2 = new();
        private readonly JSPocoMember<bool> _w3 = new();
        private readonly JSPocoMember<bool> _w4 = new();
        private readonly JSPocoMember<float> _w5 = new();

        // schema readers in original-schema order
        private readonly JSPocoMember<bool> _r0 = new();
        private readonly JSPocoMember<bool> _r1 = new();
        private readonly JSPocoMember<bool> _r2 = new();
        private readonly JSPocoMember<bool> _r3 = new();
        private readonly JSPocoMember<bool> _r4 = new();
        private readonly JSPocoMember<float> _r5 = new();

        /// <summary>
        /// Six names in the same order in both arrays; "IgnoreDepthValues" becomes
        /// "ignoreDepthValues" and "FramebufferScaleFactor" becomes "framebufferScaleFactor".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_XRWebGLLayerInit() : base(new[] { JsonNamingPolicy.CamelCase.ConvertName("Antialias"), JsonNamingPolicy.CamelCase.ConvertName("Depth"), JsonNamingPolicy.CamelCase.ConvertName("Stencil"), JsonNamingPolicy.CamelCase.ConvertName("Alpha"), JsonNamingPolicy.CamelCase.ConvertName("IgnoreDepthValues"), JsonNamingPolicy.CamelCase.ConvertName("FramebufferScaleFactor") }, new[] { JsonNamingPolicy.CamelCase.ConvertName("Antialias"), JsonNamingPolicy.CamelCase.ConvertName("Depth"), JsonNamingPolicy.CamelCase.ConvertName("Stencil"), JsonNamingPolicy.CamelCase.ConvertName("Alpha"), JsonNamingPolicy.CamelCase.ConvertName("IgnoreDepthValues"), JsonNamingPolicy.CamelCase.ConvertName("FramebufferScaleFactor") })
        {
        }

        /// <summary>
        /// Writes all six members unconditionally and never calls WriteAbsent. A false flag or a
        /// scale factor of 0 is written as that value, so the tape always holds six value entries.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRWebGLLayerInit value)
        {
            var __v0 = value.Antialias;
            _w0.Write(tape, __v0);
            var __v1 = value.Depth;
            _w1.Write(tape, __v1);
            var __v2 = value.Stencil;
            _w2.Write(tape, __v2);
            var __v3 = value.Alpha;
            _w3.Write(tape, __v3);
            var __v4 = value.IgnoreDepthValues;
            _w4.Write(tape, __v4);
            // FramebufferScaleFactor is a plain float and is written as-is, with no range check.
            var __v5 = value.FramebufferScaleFactor;
            _w5.Write(tape, __v5);
        }

        /// <summary>
        /// Six reader schemas in name order; the first five are bool and the last is float.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };

        /// <summary>
        /// Each of the six reads is assigned directly with no null or HasValue test. The result
        /// always overwrites the constructor's defaults, so a read false replaces a default true.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.XRWebGLLayerInit ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.XRWebGLLayerInit();
            { var __v = _r0.Read(ref reader); value.Antialias = __v; }
            { var __v = _r1.Read(ref reader); value.Depth = __v; }
            { var __v = _r2.Read(ref reader); value.Stencil = __v; }
            { var __v = _r3.Read(ref reader); value.Alpha = __v; }
            { var __v = _r4.Read(ref reader); value.IgnoreDepthValues = __v; }
            { var __v = _r5.Read(ref reader); value.FramebufferScaleFactor = __v; }
            return value;
        }
    }
}
