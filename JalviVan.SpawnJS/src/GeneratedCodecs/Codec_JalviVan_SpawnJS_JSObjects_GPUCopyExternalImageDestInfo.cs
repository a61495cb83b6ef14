/*
 * Converts a GPUCopyExternalImageDestInfo to and from a JS tape across six slots: color space,
 * premultiplied alpha, texture, mip level, origin and aspect. WriteMembers, ReadMembers and
 * ReadMemberSchemas walk those slots in the order of the camel-cased names given to the base
 * constructor. Optional members that are null are written as absent, a null texture is written as
 * an explicit null, and the bool is written unconditionally. On reading, only non-null results are
 * assigned, so unset members keep the values a new instance starts with.
 */
using System.Collections.Generic;
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUCopyExternalImageDestInfo : JSPocoCodec<GPUCopyExternalImageDestInfo>
    {
        /// <summary>
        /// Each slot has its own writer (_w) and reader (_r) of the same type. Origin's slot type
        /// is a union of a uint sequence and a GPUOrigin3DDict.
        /// </summary>
        private readonly JSPocoMember<EnumString<PredefinedColorSpace>> _w0 = new JSPocoMember<EnumString<PredefinedColorSpace>>();
        private readonly JSPocoMember<bool> _w1 = new JSPocoMember<bool>();
        private readonly JSPocoMember<GPUTexture> _w2 = new JSPocoMember<GPUTexture>();
        private readonly JSPocoMember<uint?> _w3 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<Union<IEnumerable<uint>, GPUOrigin3DDict>> _w4 = new JSPocoMember<Union<IEnumerable<uint>, GPUOrigin3DDict>>();
        private readonly JSPocoMember<EnumString<GPUTextureAspect>> _w5 = new JSPocoMember<EnumString<GPUTextureAspect>>();
        private readonly JSPocoMember<EnumString<PredefinedColorSpace>> _r0 = new JSPocoMember<EnumString<PredefinedColorSpace>>();
        private readonly JSPocoMember<bool> _r1 = new JSPocoMember<bool>();
        private readonly JSPocoMember<GPUTexture> _r2 = new JSPocoMember<GPUTexture>();
        private readonly JSPocoMember<uint?> _r3 = new JSPocoMember<uint?>();
        private readonly JSPocoMember<Union<IEnumerable<uint>, GPUOrigin3DDict>> _r4 = new JSPocoMember<Union<IEnumerable<uint>, GPUOrigin3DDict>>();
        private readonly JSPocoMember<EnumString<GPUTextureAspect>> _r5 = new JSPocoMember<EnumString<GPUTextureAspect>>();

        /// <summary>
        /// Camel-casing turns "PremultipliedAlpha" into "premultipliedAlpha" and "MipLevel" into
        /// "mipLevel".
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUCopyExternalImageDestInfo() : base(new string[] { JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"), JsonNamingPolicy.CamelCase.ConvertName("PremultipliedAlpha"), JsonNamingPolicy.CamelCase.ConvertName("Texture"), JsonNamingPolicy.CamelCase.ConvertName("MipLevel"), JsonNamingPolicy.CamelCase.ConvertName("Origin"), JsonNamingPolicy.CamelCase.ConvertName("Aspect") }, new string[] { JsonNamingPolicy.CamelCase.ConvertName("ColorSpace"), JsonNamingPolicy.CamelCase.ConvertName("PremultipliedAlpha"), JsonNamingPolicy.CamelCase.ConvertName("Texture"), JsonNamingPolicy.CamelCase.ConvertName("MipLevel"), JsonNamingPolicy.CamelCase.ConvertName("Origin"), JsonNamingPolicy.CamelCase.ConvertName("Aspect") })
        {
        }

        public override void WriteMembers(JSTape tape, GPUCopyExternalImageDestInfo value)
        {
            var tmp0 = value.ColorSpace;
            if (tmp0 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
            var tmp1 = value.PremultipliedAlpha;
            // A bool has no unset state, so false is written just like true rather than dropped.
            _w1.Write(tape, tmp1);
            var tmp2 = value.Texture;
            // A missing texture is written with WriteNull, while the other reference members here
            // use WriteAbsent.
            if (tmp2 == null)
            {
                tape.WriteNull();
            }
            else
            {
                _w2.Write(tape, tmp2);
            }
            var tmp3 = value.MipLevel;
            if (!tmp3.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w3.Write(tape, tmp3);
            }
            var tmp4 = value.Origin;
            if (tmp4 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w4.Write(tape, tmp4);
            }
            var tmp5 = value.Aspect;
            if (tmp5 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w5.Write(tape, tmp5);
            }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema };
        }

        public override GPUCopyExternalImageDestInfo ReadMembers(ref JSTapeReader reader)
        {
            GPUCopyExternalImageDestInfo value = new GPUCopyExternalImageDestInfo();
            var tmp0 = _r0.Read(ref reader);
            if (tmp0 != null)
            {
                value.ColorSpace = tmp0;
            }
            var tmp1 = _r1.Read(ref reader);
            // This is assigned without a check, mirroring the write side, where the bool is
            // written unconditionally.
            value.PremultipliedAlpha = tmp1;
            var tmp2 = _r2.Read(ref reader);
            if (tmp2 != null)
            {
                value.Texture = tmp2;
            }
            var tmp3 = _r3.Read(ref reader);
            if (tmp3.HasValue)
            {
                value.MipLevel = tmp3;
            }
            // Read is called even when its result is dropped, so the aspect read that follows
            // stays in its slot position.
            var tmp4 = _r4.Read(ref reader);
            if (tmp4 != null)
            {
                value.Origin = tmp4;
            }
            var tmp5 = _r5.Read(ref reader);
            if (tmp5 != null)
            {
                value.Aspect = tmp5;
            }
            return value;
        }
    }
}
