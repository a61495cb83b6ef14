/*
 * Encoder callbacks: Output gets a chunk together with its metadata, and Error gets a
 * DOMException.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioEncoderInit
    {
        public ActionCallback<EncodedAudioChunk, EncodedAudioChunkMetadata>? Output { get; set; }
        public ActionCallback<DOMException>? Error { get; set; }
    }
}
