/*
 * Describes one codec entry: the payload type and clock rate as required ints, plus a MIME type,
 * an optional channel count and an fmtp line.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCRtpCodecParameters
    {
        public int PayloadType { get; set; }
        public string? MimeType { get; set; }
        public int ClockRate { get; set; }
        public int? Channels { get; set; }
        public string? SdpFmtpLine { get; set; }
    }
}
