/*
 * Holds transceiver options: a direction string, the send encodings, and the MediaStream wrappers
 * to associate with it.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCRtpTransceiverOptions
    {
        public string? Direction { get; set; }
        public RTCMediaEncoding[]? SendEncodings { get; set; }
        public MediaStream[]? Streams { get; set; }
    }
}
