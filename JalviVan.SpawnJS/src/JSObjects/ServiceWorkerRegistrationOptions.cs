/*
 * Holds service worker registration settings: the scope, the type and the cache update mode, all
 * as strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ServiceWorkerRegistrationOptions
    {
        public string? Scope { get; set; }
        public string? Type { get; set; }
        public string? UpdateViaCache { get; set; }
    }
}
