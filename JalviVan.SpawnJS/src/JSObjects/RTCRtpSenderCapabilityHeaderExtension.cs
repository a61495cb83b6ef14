/*
 * Describes one supported header extension, identified only by its URI string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCRtpSenderCapabilityHeaderExtension
    {
        public string? Uri { get; set; }
    }
}
