/*
 * Copy options for audio data. PlaneIndex is 0 unless set, and the frame offset and count are
 * nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioDataCopyToOptions
    {
        public int PlaneIndex { get; set; }
        public int? FrameOffset { get; set; }
        public int? FrameCount { get; set; }
    }
}
