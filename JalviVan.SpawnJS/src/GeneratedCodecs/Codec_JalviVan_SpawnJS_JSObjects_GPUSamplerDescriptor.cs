/*
 * Converts a GPUSamplerDescriptor to and from a tape as eleven positional members, from
 * addressModeU through label. Three members, lodMinClamp, lodMaxClamp and maxAnisotropy, are value
 * types that are always written and always assigned on read. The other eight are optional: they
 * become absent on write when null and keep their defaults when a read returns null. The name
 * arrays, the _w/_r fields and both call sequences share one index order and must change together.
 */
using JalviVan.SpawnJS.JSObjects;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUSamplerDescriptor : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.GPUSamplerDescriptor>
    {
        /// <summary>
        /// Slots 0 to 2 are the three address modes, U, V and W, each with its own member instance
        /// of the same enum-string type.
        /// </summary>
        private readonly JSPocoMember<EnumString<GPUAddressMode>> _w0 = new();
        private readonly JSPocoMember<EnumString<GPUAddressMode>> _w1 = new();
        private readonly JSPocoMember<EnumString<GPUAddressMode>> _w2 = new();
        private readonly JSPocoMember<EnumString<GPUFilterMode>> _w3 = new();
        private readonly JSPocoMember<EnumString<GPUFilterMode>> _w4 = new();
        private readonly JSPocoMember<EnumString<GPUMipmapFilterMode>> _w5 = new();
        /// <summary>
        /// Slots 6 and 7 hold LodMinClamp and LodMaxClamp as plain floats with no null case, so
        /// they are never written as absent; a 0 is written as a value.
        /// </summary>
        private readonly JSPocoMember<float> _w6 = new();
        private readonly JSPocoMember<float> _w7 = new();
        private readonly JSPocoMember<EnumString<GPUCompareFunction>> _w8 = new();
        /// <summary>
        /// Slot 9, MaxAnisotropy, is a plain ushort and is likewise always written.
        /// </summary>
        private readonly JSPocoMember<ushort> _w9 = new();
        private readonly JSPocoMember<string> _w10 = new();
        private readonly JSPocoMember<EnumString<GPUAddressMode>> _r0 = new();
        private readonly JSPocoMember<EnumString<GPUAddressMode>> _r1 = new();
        private readonly JSPocoMember<EnumString<GPUAddressMode>> _r2 = new();
        private readonly JSPocoMember<EnumString<GPUFilterMode>> _r3 = new();
        private readonly JSPocoMember<EnumString<GPUFilterMode>> _r4 = new();
        private readonly JSPocoMember<EnumString<GPUMipmapFilterMode>> _r5 = new();
        private readonly JSPocoMember<float> _r6 = new();
        private readonly JSPocoMember<float> _r7 = new();
        /// <summary>
        /// Compare at slot 8 is null-checked on both write and read, unlike the float and ushort
        /// slots around it.
        /// </summary>
        private readonly JSPocoMember<EnumString<GPUCompareFunction>> _r8 = new();
        private readonly JSPocoMember<ushort> _r9 = new();
        private readonly JSPocoMember<string> _r10 = new();
        /// <summary>
        /// Index i in these literal lists pairs with _wi and _ri; for example, index 9 is
        /// "maxAnisotropy", matched to _w9 on write and _r9 on read.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUSamplerDescriptor() : base(new[] { "addressModeU", "addressModeV", "addressModeW", "magFilter", "minFilter", "mipmapFilter", "lodMinClamp", "lodMaxClamp", "compare", "maxAnisotropy", "label" }, new[] { "addressModeU", "addressModeV", "addressModeW", "magFilter", "minFilter", "mipmapFilter", "lodMinClamp", "lodMaxClamp", "compare", "maxAnisotropy", "label" }) { }
        /// <summary>
        /// Eleven blocks, one tape call each: the null-checked members call WriteAbsent when null,
        /// while slots 6, 7 and 9 call Write unconditionally.
        /// </summary>
        public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.GPUSamplerDescriptor value)
        {
            { var __v = value.AddressModeU; if (__v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, __v); } }
            { var __v = value.AddressModeV; if (__v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, __v); } }
            { var __v = value.AddressModeW; if (__v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, __v); } }
            { var __v = value.MagFilter; if (__v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, __v); } }
            { var __v = value.MinFilter; if (__v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, __v); } }
            { var __v = value.MipmapFilter; if (__v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, __v); } }
            { _w6.Write(tape, value.LodMinClamp); }
            { _w7.Write(tape, value.LodMaxClamp); }
            { var __v = value.Compare; if (__v is null) { tape.WriteAbsent(); } else { _w8.Write(tape, __v); } }
            { _w9.Write(tape, value.MaxAnisotropy); }
            { var __v = value.Label; if (__v is null) { tape.WriteAbsent(); } else { _w10.Write(tape, __v); } }
        }
        /// <summary>
        /// The schema array lists all eleven reader members in slot order, including the three
        /// value-type ones.
        /// </summary>
        protected override JSSchema[] ReadMemberSchemas() => new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema };
        /// <summary>
        /// LodMinClamp, LodMaxClamp and MaxAnisotropy are assigned whatever the read returns; the
        /// others keep their constructor defaults when the read yields null.
        /// </summary>
        public override global::JalviVan.SpawnJS.JSObjects.GPUSamplerDescriptor ReadMembers(ref JSTapeReader reader)
        {
            var value = new global::JalviVan.SpawnJS.JSObjects.GPUSamplerDescriptor();
            { var __raw = _r0.Read(ref reader); if (__raw is not null) { value.AddressModeU = __raw; } }
            { var __raw = _r1.Read(ref reader); if (__raw is not null) { value.AddressModeV = __raw; } }
            { var __raw = _r2.Read(ref reader); if (__raw is not null) { value.AddressModeW = __raw; } }
            { var __raw = _r3.Read(ref reader); if (__raw is not null) { value.MagFilter = __raw; } }
            { var __raw = _r4.Read(ref reader); if (__raw is not null) { value.MinFilter = __raw; } }
            { var __raw = _r5.Read(ref reader); if (__raw is not null) { value.MipmapFilter = __raw; } }
            { value.LodMinClamp = _r6.Read(ref reader); }
            { value.LodMaxClamp = _r7.Read(ref reader); }
            { var __raw = _r8.Read(ref reader); if (__raw is not null) { value.Compare = __raw; } }
            { value.MaxAnisotropy = _r9.Read(ref reader); }
            { var __raw = _r10.Read(ref reader); if (__raw is not null) { value.Label = __raw; } }
            return value;
        }
    }
}
