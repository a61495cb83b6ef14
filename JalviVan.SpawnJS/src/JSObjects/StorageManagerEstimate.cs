/*
 * Holds a storage estimate: Quota and Usage as longs that are 0 when not set, plus optional usage
 * details.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class StorageManagerEstimate
    {
        public long Quota { get; set; }
        public long Usage { get; set; }
        public StorageManagerEstimateUsageDetails? UsageDetails { get; set; }
    }
}
