/*
 * Serializes the color format, depth-stencil format and scale factor of XRGPUProjectionLayerInit
 * onto a JSTape, and reads them back in the same three-slot order. Unlike codecs that mark missing
 * members as absent, this one writes each missing member as an explicit null.
 */
#pragma warning disable
using System.Text.Json;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    /// <summary>Codec for <see cref="global::JalviVan.SpawnJS.JSObjects.XRGPUProjectionLayerInit"/>.</summary>
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_XRGPUProjectionLayerInit : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.XRGPUProjectionLayerInit>
    {
        private readonly JSPocoMember<string> _w0 = new();
        private readonly JSPocoMember<string> _w1 = new();
        private readonly JSPocoMember<float?> _w2 = new();
        private readonly JSPocoMember<string> _r0 = new();
        private readonly JSPocoMember<string> _r1 = new();
        private readonly JSPocoMember<float?> _r2 = new();

        public Codec_JalviVan_SpawnJS_JSObjects_XRGPUProjectionLayerInit() : base(
            new[] { JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthStencilFormat"), JsonNamingPolicy.CamelCase.ConvertName("ScaleFactor") },
            new[] { JsonNamingPolicy.CamelCase.ConvertName("ColorFormat"), JsonNamingPolicy.CamelCase.ConvertName("DepthStencilFormat"), JsonNamingPolicy.CamelCase.ConvertName("ScaleFactor") })
        { }

        public override void WriteMembers(global::JalviVan.SpawnJS.JSTape tape, global::JalviVan.SpawnJS.JSObjects.XRGPUProjectionLayerInit value)
        {
            // A null string property takes the else branch and emits a null entry, which keeps the
            // slot count at three.
            if (value.ColorFormat is string __m0) _w0.Write(tape, __m0); else tape.WriteNull();
            if (value.DepthStencilFormat is string __m1) _w1.Write(tape, __m1); else tape.WriteNull();
            // The float pattern matches any value the property holds, so a ScaleFactor of 0 or NaN
            // is written as a number. Only a null property becomes a tape null.
            if (value.ScaleFactor is float __m2) _w2.Write(tape, __m2); else tape.WriteNull();
        }

        /// <summary>
        /// The schemas come from the read-side members, in the order ReadMembers consumes them.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema };

        public override global::JalviVan.SpawnJS.JSObjects.XRGPUProjectionLayerInit ReadMembers(ref global::JalviVan.SpawnJS.JSTapeReader reader)
        {
            var v = new global::JalviVan.SpawnJS.JSObjects.XRGPUProjectionLayerInit();
            var m0 = _r0.Read(ref reader); if (m0 != null) v.ColorFormat = m0;
            var m1 = _r1.Read(ref reader); if (m1 != null) v.DepthStencilFormat = m1;
            var m2 = _r2.Read(ref reader); if (m2 != null) v.ScaleFactor = m2;
            return v;
        }
    }
}
