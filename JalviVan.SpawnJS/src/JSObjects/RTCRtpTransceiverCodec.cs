/*
 * Describes one codec: the clock rate, an optional channel count, the MIME type and the fmtp line.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCRtpTransceiverCodec
    {
        public int? Channels { get; set; }
        public int ClockRate { get; set; }
        public string? MimeType { get; set; }
        public string? SdpFmtpLine { get; set; }
    }
}
