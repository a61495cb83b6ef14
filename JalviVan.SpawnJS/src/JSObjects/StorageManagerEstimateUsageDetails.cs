/*
 * Breaks usage down into caches and service worker registrations, each a long.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class StorageManagerEstimateUsageDetails
    {
        public long Caches { get; set; }
        public long serviceWorkerRegistrations { get; set; }
    }
}
