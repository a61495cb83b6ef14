/*
 * An enum whose second member takes the JSON name crop-and-scale.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum VideoResizeModeEnum
    {
        None,
        [JsonStringEnumMemberName("crop-and-scale")]
        CropAndScale,
    }
}
