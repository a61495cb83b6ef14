/*
 * Background fetch options: a title, a sequence of icons and a long download total.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class BackgroundFetchOptions
    {
        public string? Title { get; set; }
        public IEnumerable<IconInfo>? Icons { get; set; }
        public long? DownloadTotal { get; set; }
    }
}
