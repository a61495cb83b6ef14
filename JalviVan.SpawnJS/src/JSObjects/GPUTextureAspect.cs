/*
 * Texture aspect enum: All is 0 and keeps its identifier, while the other two carry hyphenated
 * JSON names.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUTextureAspect
    {
        All,
        [JsonStringEnumMemberName("stencil-only")]
        StencilOnly,
        [JsonStringEnumMemberName("depth-only")]
        DepthOnly,
    }
}
