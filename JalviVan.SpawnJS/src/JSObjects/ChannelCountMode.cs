/*
 * Channel count mode values. ClampedMax alone carries an explicit JSON name.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    public enum ChannelCountMode
    {
        Max,
        [JsonStringEnumMemberName("clamped-max")]
        ClampedMax,
        Explicit,
    }
}
