/*
 * Decoder callbacks: decoded frames go to Output and failures to Error.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoDecoderInit
    {
        public ActionCallback<VideoFrame>? Output { get; set; }
        public ActionCallback<DOMException>? Error { get; set; }
    }
}
