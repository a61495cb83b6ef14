/*
 * Audio source node options: an optional media element, a nullable ChannelCount, and
 * ChannelCountMode as a plain string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaElementAudioSourceNodeOptions
    {
        public HTMLMediaElement? MediaElement { get; set; }
        public int? ChannelCount { get; set; }
        public string? ChannelCountMode { get; set; }
    }
}
