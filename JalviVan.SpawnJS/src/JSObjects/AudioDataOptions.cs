/*
 * Audio data init. Format, Data and Transfer are nullable, while SampleRate (a decimal), the frame
 * and channel counts and Timestamp are 0 unless set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioDataOptions
    {
        public string? Format { get; set; }
        public decimal SampleRate { get; set; }
        public int NumberOfFrames { get; set; }
        public int NumberOfChannels { get; set; }
        public long Timestamp { get; set; }
        public TypedArray? Data { get; set; }
        public IEnumerable<ArrayBuffer>? Transfer { get; set; }
    }
}
