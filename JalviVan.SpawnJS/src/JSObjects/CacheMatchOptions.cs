/*
 * Cache match options: three nullable ignore flags plus an optional cache name.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CacheMatchOptions
    {
        public bool? IgnoreSearch { get; set; }
        public bool? IgnoreMethod { get; set; }
        public bool? IgnoreVary { get; set; }
        public string? CacheName { get; set; }
    }
}
