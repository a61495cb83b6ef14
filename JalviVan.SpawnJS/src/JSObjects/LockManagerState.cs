/*
 * Lock manager snapshot: both the held and pending arrays and their LockInfo elements are
 * nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class LockManagerState
    {
        public LockInfo?[]? Held { get; set; }
        public LockInfo?[]? Pending { get; set; }
    }
}
