/*
 * Compute pass descriptor with optional timestamp writes and an optional Label.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUComputePassDescriptor
    {
        public GPUComputePassTimestampWrites? TimestampWrites { get; set; }
        public string? Label { get; set; }
    }
}
