/*
 * Color selection result. Its one property keeps the JSON name sRGBHex under any naming policy.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ColorSelectionResult
    {
        [JsonPropertyName("sRGBHex")]
        public string? SRGBHex { get; set; }
    }
}
