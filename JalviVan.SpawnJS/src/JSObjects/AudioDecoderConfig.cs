/*
 * Audio decoder config. Description is typed as a Union of ArrayBuffer, DataView or byte[], and
 * may stay null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioDecoderConfig
    {
        public string? Codec { get; set; }
        public int? SampleRate { get; set; }
        public int? NumberOfChannels { get; set; }
        public Union<ArrayBuffer, DataView, byte[]>? Description { get; set; }
    }
}
