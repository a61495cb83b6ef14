/*
 * Holds shared worker settings: the type, the credentials, the worker name and the SameSiteCookies
 * string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class SharedWorkerOptions
    {
        public string? Type { get; set; }
        public string? Credentials { get; set; }
        public string? Name { get; set; }
        public string? SameSiteCookies { get; set; }
    }
}
