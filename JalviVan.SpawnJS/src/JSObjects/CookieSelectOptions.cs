/*
 * Cookie selection criteria: name, domain, path and a partitioned flag, each nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CookieSelectOptions
    {
        public string? Name { get; set; }
        public string? Domain { get; set; }
        public string? Path { get; set; }
        public bool? Partitioned { get; set; }
    }
}
