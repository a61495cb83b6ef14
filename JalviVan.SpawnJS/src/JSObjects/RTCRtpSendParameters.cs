/*
 * Holds sender parameters: a transaction id string, arrays of encodings, codecs and header
 * extensions, and the RTCP settings. Each of these is nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCRtpSendParameters
    {
        public string? TransactionId { get; set; }
        public RTCRtpEncodingParameters[]? Encodings { get; set; }
        public RTCRtpCodecParameters[]? Codecs { get; set; }
        public RTCRtpHeaderExtensionParameters[]? HeaderExtensions { get; set; }
        public RTCRtcpParameters? Rtcp { get; set; }
    }
}
