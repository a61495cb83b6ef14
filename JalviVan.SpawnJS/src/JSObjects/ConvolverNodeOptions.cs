/*
 * Convolver node options: an optional AudioBuffer, a normalization flag, and channel settings as
 * plain strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ConvolverNodeOptions
    {
        public AudioBuffer? Buffer { get; set; }
        public bool? DisableNormalization { get; set; }
        public int? ChannelCount { get; set; }
        public string? ChannelCountMode { get; set; }
        public string? ChannelInterpretation { get; set; }
    }
}
