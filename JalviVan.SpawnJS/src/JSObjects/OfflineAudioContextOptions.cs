/*
 * Sets the channel count, length and sample rate for an offline audio context; the sample rate is
 * a float.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class OfflineAudioContextOptions
    {
        public int? NumberOfChannels { get; set; }
        public long? Length { get; set; }
        public float? SampleRate { get; set; }
    }
}
