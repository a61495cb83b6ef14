/*
 * Frame options: a required timestamp, with optional duration, alpha mode, display size and
 * visible rectangle.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoFrameOptions
    {
        public long? Duration { get; set; }
        public long Timestamp { get; set; }
        public string? Alpha { get; set; }
        public int? DisplayWidth { get; set; }
        public int? DisplayHeight { get; set; }
        public VideoFrameRect? VisibleRect { get; set; }
    }
}
