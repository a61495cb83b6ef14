/*
 * Buffer binding: an optional buffer plus nullable ulong Offset and Size, null meaning unset.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUBufferBinding
    {
        public GPUBuffer? Buffer { get; set; }
        public ulong? Offset { get; set; }
        public ulong? Size { get; set; }
    }
}
