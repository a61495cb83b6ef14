/*
 * Groups playback duration, playback rate and position as optional doubles, and each can be left
 * unset on its own.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaPositionState
    {
        public double? Duration { get; set; }
        public double? PlaybackRate { get; set; }
        public double? Position { get; set; }
    }
}
