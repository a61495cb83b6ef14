/*
 * Describes a header extension: a URI string, an integer id and an optional encrypted flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCRtpHeaderExtensionParameters
    {
        public string? Uri { get; set; }
        public int Id { get; set; }
        public bool? Encrypted { get; set; }
    }
}
