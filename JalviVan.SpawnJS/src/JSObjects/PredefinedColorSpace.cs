/*
 * Lists two color spaces, and DisplayP3 is written as "display-p3" when System.Text.Json
 * serializes it as a string.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum PredefinedColorSpace
    {
        Srgb,
        [JsonStringEnumMemberName("display-p3")]
        DisplayP3,
    }
}
