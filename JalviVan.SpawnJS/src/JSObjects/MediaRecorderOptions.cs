/*
 * Holds recorder options: a MIME type string and three optional bit rates stored as 64-bit
 * integers.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaRecorderOptions
    {
        public string? MimeType { get; set; }
        public long? AudioBitsPerSecond { get; set; }
        public long? VideoBitsPerSecond { get; set; }
        public long? BitsPerSecond { get; set; }
    }
}
