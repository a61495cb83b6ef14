/*
 * Holds sender capabilities as a list of codecs and a list of header extension entries.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCRtpSenderCapabilities
    {
        public List<RTCRtpTransceiverCodec>? Codecs { get; set; }
        public List<RTCRtpSenderCapabilityHeaderExtension>? HeaderExtensions { get; set; }
    }
}
