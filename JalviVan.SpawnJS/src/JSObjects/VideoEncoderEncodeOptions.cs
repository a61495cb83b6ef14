/*
 * Per-frame encode option: an optional flag asking for a key frame.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoEncoderEncodeOptions
    {
        public bool? KeyFrame { get; set; }
    }
}
