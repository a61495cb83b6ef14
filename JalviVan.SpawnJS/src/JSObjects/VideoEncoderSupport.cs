/*
 * Pairs a supported flag with a video encoder config.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoEncoderSupport
    {
        public bool Supported { get; set; }
        public VideoEncoderConfig? Config { get; set; }
    }
}
