/*
 * Names the source MediaStreamTrack wrapper and gives an optional maximum buffer size.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaStreamTrackProcessorOptions
    {
        public MediaStreamTrack? Track { get; set; }
        public int? MaxBufferSize { get; set; }
    }
}
