/*
 * Blend factor enum of 17 members: the 11 compound ones carry hyphenated JsonStringEnumMemberName
 * values used by a string enum converter, while Zero, One, Src, Dst, Constant and Src1 keep their
 * identifiers, subject to that converter's naming policy.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUBlendFactor
    {
        Zero,
        One,
        Src,
        [JsonStringEnumMemberName("one-minus-src")]
        OneMinusSrc,
        [JsonStringEnumMemberName("src-alpha")]
        SrcAlpha,
        [JsonStringEnumMemberName("one-minus-src-alpha")]
        OneMinusSrcAlpha,
        Dst,
        [JsonStringEnumMemberName("one-minus-dst")]
        OneMinusDst,
        [JsonStringEnumMemberName("dst-alpha")]
        DstAlpha,
        [JsonStringEnumMemberName("one-minus-dst-alpha")]
        OneMinusDstAlpha,
        [JsonStringEnumMemberName("src-alpha-saturated")]
        SrcAlphaSaturated,
        Constant,
        [JsonStringEnumMemberName("one-minus-constant")]
        OneMinusConstant,
        /// <summary>
        /// Underlying values follow declaration order, so Src1 is 13 and OneMinusSrc1Alpha is 16;
        /// inserting a member above them shifts these numbers.
        /// </summary>
        Src1,
        [JsonStringEnumMemberName("one-minus-src1")]
        OneMinusSrc1,
        [JsonStringEnumMemberName("src1-alpha")]
        Src1Alpha,
        [JsonStringEnumMemberName("one-minus-src1-alpha")]
        OneMinusSrc1Alpha,
    }
}
