/*
 * Multisample state with nullable Count, Mask and AlphaToCoverageEnabled, each null until set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUMultisampleState
    {
        public uint? Count { get; set; }
        public uint? Mask { get; set; }
        public bool? AlphaToCoverageEnabled { get; set; }
    }
}
