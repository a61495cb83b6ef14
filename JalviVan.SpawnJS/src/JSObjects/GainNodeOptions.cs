/*
 * Gain node options: nullable Gain and ChannelCount, plus nullable ChannelCountMode and
 * ChannelInterpretation values.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GainNodeOptions
    {
        public float? Gain { get; set; }
        public int? ChannelCount { get; set; }
        public ChannelCountMode? ChannelCountMode { get; set; }
        public ChannelInterpretation? ChannelInterpretation { get; set; }
    }
}
