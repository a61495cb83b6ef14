/*
 * Delay node options: the delay and maximum delay as floats, plus channel settings as plain
 * strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class DelayNodeOptions
    {
        public float? DelayTime { get; set; }
        public float? MaxDelayTime { get; set; }
        public int? ChannelCount { get; set; }
        public string? ChannelCountMode { get; set; }
        public string? ChannelInterpretation { get; set; }
    }
}
