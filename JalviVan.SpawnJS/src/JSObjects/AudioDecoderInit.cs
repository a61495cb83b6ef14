/*
 * Decoder callbacks: Output takes each AudioData, and Error takes a DOMException.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioDecoderInit
    {
        public ActionCallback<AudioData>? Output { get; set; }
        public ActionCallback<DOMException>? Error { get; set; }
    }
}
