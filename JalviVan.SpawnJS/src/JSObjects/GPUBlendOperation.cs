/*
 * Blend operation enum in which only ReverseSubtract has a hyphenated JSON name; the other four
 * keep their identifiers.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUBlendOperation
    {
        Add,
        Subtract,
        [JsonStringEnumMemberName("reverse-subtract")]
        ReverseSubtract,
        Min,
        Max,
    }
}
