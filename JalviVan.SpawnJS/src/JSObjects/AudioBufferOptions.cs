/*
 * AudioBuffer options. Length is a non-nullable long that is 0 unless set, and the rest are
 * nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioBufferOptions
    {
        public long Length { get; set; }
        public int? NumberOfChannels { get; set; }
        public float? SampleRate { get; set; }
    }
}
