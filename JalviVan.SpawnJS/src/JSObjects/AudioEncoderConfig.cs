/*
 * Audio encoder config: a codec string plus a nullable sample rate, channel count and bitrate.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioEncoderConfig
    {
        public string? Codec { get; set; }
        public int? SampleRate { get; set; }
        public int? NumberOfChannels { get; set; }
        public int? Bitrate { get; set; }
    }
}
