/*
 * Primitive topology enum whose five members all carry hyphenated JSON names, so a string enum
 * converter writes them the same way whatever its naming policy; PointList is 0.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUPrimitiveTopology
    {
        [JsonStringEnumMemberName("point-list")]
        PointList,
        [JsonStringEnumMemberName("line-list")]
        LineList,
        [JsonStringEnumMemberName("line-strip")]
        LineStrip,
        [JsonStringEnumMemberName("triangle-list")]
        TriangleList,
        [JsonStringEnumMemberName("triangle-strip")]
        TriangleStrip,
    }
}
