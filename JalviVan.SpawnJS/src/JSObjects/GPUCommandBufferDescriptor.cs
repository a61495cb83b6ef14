/*
 * Command buffer descriptor holding only an optional Label string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUCommandBufferDescriptor
    {
        public string? Label { get; set; }
    }
}
