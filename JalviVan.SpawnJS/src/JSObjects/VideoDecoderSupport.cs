/*
 * Pairs a supported flag with a video decoder config.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoDecoderSupport
    {
        public bool Supported { get; set; }
        public VideoDecoderConfig? Config { get; set; }
    }
}
