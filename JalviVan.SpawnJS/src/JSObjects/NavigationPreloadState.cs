/*
 * Holds the navigation preload state: Enabled, which is false when not set, and the header value
 * string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class NavigationPreloadState
    {
        public bool Enabled { get; set; }
        public string? HeaderValue { get; set; }
    }
}
