/*
 * Key system capability with content type, encryption scheme and robustness, all nullable strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaKeyCapabilities
    {
        public string? ContentType { get; set; }
        public string? EncryptionScheme { get; set; }
        public string? Robustness { get; set; }
    }
}
