/*
 * Holds a share payload: URL, text and title strings plus an optional array of File wrappers.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ShareOptions
    {
        public string? Url { get; set; }
        public string? Text { get; set; }
        public string? Title { get; set; }
        public File[]? Files { get; set; }
    }
}
