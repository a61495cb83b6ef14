/*
 * Compute pass timestamp writes: a query set plus nullable uint indices for the beginning-of-pass
 * and end-of-pass writes.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUComputePassTimestampWrites
    {
        public GPUQuerySet? QuerySet { get; set; }
        public uint? BeginningOfPassWriteIndex { get; set; }
        public uint? EndOfPassWriteIndex { get; set; }
    }
}
