/*
 * Address mode enum in which ClampToEdge and MirrorRepeat carry hyphenated JSON names and Repeat
 * keeps its identifier.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUAddressMode
    {
        [JsonStringEnumMemberName("clamp-to-edge")]
        ClampToEdge,
        Repeat,
        [JsonStringEnumMemberName("mirror-repeat")]
        MirrorRepeat,
    }
}
