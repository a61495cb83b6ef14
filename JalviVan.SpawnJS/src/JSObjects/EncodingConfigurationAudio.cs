/*
 * Audio encoding config: a content type, a channel count, and a float bitrate and sample rate.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EncodingConfigurationAudio
    {
        public string? ContentType { get; set; }
        public int? Channels { get; set; }
        public float? Bitrate { get; set; }
        public float? Samplerate { get; set; }
    }
}
