/*
 * Buffer-source node options: an optional AudioBuffer plus nullable playback and channel settings,
 * any of which may stay null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioBufferSourceNodeOptions
    {
        public AudioBuffer? Buffer { get; set; }
        public float? Detune { get; set; }
        public bool? Loop { get; set; }
        public float? LoopEnd { get; set; }
        public float? LoopStart { get; set; }
        public float? PlaybackRate { get; set; }
        public int? ChannelCount { get; set; }
        /// <summary>
        /// Channel mode and interpretation are plain strings here, not the ChannelCountMode or
        /// ChannelInterpretation enums.
        /// </summary>
        public string? ChannelCountMode { get; set; }
        public string? ChannelInterpretation { get; set; }
    }
}
