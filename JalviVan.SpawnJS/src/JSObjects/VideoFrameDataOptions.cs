/*
 * Describes raw frame data. Format, coded size and timestamp come first, followed by an optional
 * duration, layouts, visible rectangle, display size, color space and the buffers to transfer.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoFrameDataOptions
    {
        public string? Format { get; set; }
        public int CodedWidth { get; set; }
        public int CodedHeight { get; set; }
        public long Timestamp { get; set; }
        public long? Duration { get; set; }
        public List<VideoFrameLayout>? Layout { get; set; }
        public VideoFrameRect? VisibleRect { get; set; }
        public int? DisplayWidth { get; set; }
        public int? DisplayHeight { get; set; }
        public VideoColorSpaceOptions? ColorSpace { get; set; }
        public ArrayBuffer[]? Transfer { get; set; }
    }
}
