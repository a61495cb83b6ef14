/*
 * Render pass timestamp writes: a query set plus nullable int indices for the beginning-of-pass
 * and end-of-pass writes.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPURenderPassTimestampWrites
    {
        public GPUQuerySet? QuerySet { get; set; }
        public int? BeginningOfPassWriteIndex { get; set; }
        public int? EndOfPassWriteIndex { get; set; }
    }
}
