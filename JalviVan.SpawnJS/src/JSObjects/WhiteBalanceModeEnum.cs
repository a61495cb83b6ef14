/*
 * Enum of white balance modes; SingleShot carries the JSON name single-shot.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum WhiteBalanceModeEnum
    {
        None,
        Manual,
        [JsonStringEnumMemberName("single-shot")]
        SingleShot,
        Continuous,
    }
}
