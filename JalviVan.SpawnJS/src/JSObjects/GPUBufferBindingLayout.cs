/*
 * Buffer binding layout whose HasDynamicOffset and MinBindingSize are non-nullable, so they hold
 * false and 0 until set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUBufferBindingLayout
    {
        public string? Type { get; set; }
        public bool HasDynamicOffset { get; set; }
        public ulong MinBindingSize { get; set; }
    }
}
