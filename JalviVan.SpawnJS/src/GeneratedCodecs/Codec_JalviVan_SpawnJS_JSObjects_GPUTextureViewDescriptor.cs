/*
 * Converts a GPUTextureViewDescriptor to and from a JS tape across eight slots: format, dimension
 * and aspect, then four int values for mip levels and array layers, and finally label. Every
 * member is optional. A null string or an int? without a value is written as absent. On reading,
 * only non-null or present values are assigned, so unset members keep the values of a freshly
 * constructed descriptor. WriteMembers, ReadMembers and ReadMemberSchemas all follow the order of
 * the literal name list given to the base constructor.
 */
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
    internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GPUTextureViewDescriptor : JSPocoCodec<GPUTextureViewDescriptor>
    {
        /// <summary>
        /// Format, dimension and aspect travel as plain string members here, not as EnumString
        /// members.
        /// </summary>
        private readonly JSPocoMember<string> _w0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w1 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _w2 = new JSPocoMember<string>();
        /// <summary>
        /// _w3 to _w6 and _r3 to _r6 handle the four int? members, baseMipLevel through
        /// arrayLayerCount.
        /// </summary>
        private readonly JSPocoMember<int?> _w3 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _w4 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _w5 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _w6 = new JSPocoMember<int?>();
        private readonly JSPocoMember<string> _w7 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r0 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r1 = new JSPocoMember<string>();
        private readonly JSPocoMember<string> _r2 = new JSPocoMember<string>();
        private readonly JSPocoMember<int?> _r3 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _r4 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _r5 = new JSPocoMember<int?>();
        private readonly JSPocoMember<int?> _r6 = new JSPocoMember<int?>();
        private readonly JSPocoMember<string> _r7 = new JSPocoMember<string>();

        /// <summary>
        /// The literal names follow the same order as the writes and reads below. Label is eighth,
        /// so inserting a member before it shifts every later slot on both sides.
        /// </summary>
        public Codec_JalviVan_SpawnJS_JSObjects_GPUTextureViewDescriptor() : base(new string[] { "format", "dimension", "aspect", "baseMipLevel", "mipLevelCount", "baseArrayLayer", "arrayLayerCount", "label" }, new string[] { "format", "dimension", "aspect", "baseMipLevel", "mipLevelCount", "baseArrayLayer", "arrayLayerCount", "label" })
        {
        }

        public override void WriteMembers(JSTape tape, GPUTextureViewDescriptor value)
        {
            var tmp0 = value.Format;
            if (tmp0 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w0.Write(tape, tmp0);
            }
            var tmp1 = value.Dimension;
            if (tmp1 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w1.Write(tape, tmp1);
            }
            var tmp2 = value.Aspect;
            if (tmp2 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w2.Write(tape, tmp2);
            }
            // An int? with no value is written as absent. A zero still has a value and goes
            // through _w3, so zero stays distinct from unset.
            var tmp3 = value.BaseMipLevel;
            if (!tmp3.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w3.Write(tape, tmp3);
            }
            var tmp4 = value.MipLevelCount;
            if (!tmp4.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w4.Write(tape, tmp4);
            }
            var tmp5 = value.BaseArrayLayer;
            if (!tmp5.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w5.Write(tape, tmp5);
            }
            var tmp6 = value.ArrayLayerCount;
            if (!tmp6.HasValue)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w6.Write(tape, tmp6);
            }
            // Label is written last, matching its final position in the name list.
            var tmp7 = value.Label;
            if (tmp7 == null)
            {
                tape.WriteAbsent();
            }
            else
            {
                _w7.Write(tape, tmp7);
            }
        }

        protected override JSSchema[] ReadMemberSchemas()
        {
            return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema };
        }

        public override GPUTextureViewDescriptor ReadMembers(ref JSTapeReader reader)
        {
            GPUTextureViewDescriptor value = new GPUTextureViewDescriptor();
            var tmp0 = _r0.Read(ref reader);
            if (tmp0 != null)
            {
                value.Format = tmp0;
            }
            var tmp1 = _r1.Read(ref reader);
            if (tmp1 != null)
            {
                value.Dimension = tmp1;
            }
            var tmp2 = _r2.Read(ref reader);
            if (tmp2 != null)
            {
                value.Aspect = tmp2;
            }
            // A read 0 has a value and is assigned. Only a missing value leaves BaseMipLevel as
            // constructed.
            var tmp3 = _r3.Read(ref reader);
            if (tmp3.HasValue)
            {
                value.BaseMipLevel = tmp3;
            }
            var tmp4 = _r4.Read(ref reader);
            if (tmp4.HasValue)
            {
                value.MipLevelCount = tmp4;
            }
            var tmp5 = _r5.Read(ref reader);
            if (tmp5.HasValue)
            {
                value.BaseArrayLayer = tmp5;
            }
            var tmp6 = _r6.Read(ref reader);
            if (tmp6.HasValue)
            {
                value.ArrayLayerCount = tmp6;
            }
            // The label slot is read last, completing all eight reads before the descriptor is
            // returned.
            var tmp7 = _r7.Read(ref reader);
            if (tmp7 != null)
            {
                value.Label = tmp7;
            }
            return value;
        }
    }
}
