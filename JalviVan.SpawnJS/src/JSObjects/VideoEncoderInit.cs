/*
 * Encoder callbacks: Output gets each encoded chunk with its metadata, and Error gets a
 * DOMException.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoEncoderInit
    {
        public ActionCallback<EncodedVideoChunk, EncodedVideoChunkMetadata>? Output { get; set; }
        public ActionCallback<DOMException>? Error { get; set; }
    }
}
