/*
 * Blend component whose operation and source and destination factors are each an optional
 * EnumString over their enum.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUBlendComponent
    {
        public EnumString<GPUBlendOperation>? Operation { get; set; }
        public EnumString<GPUBlendFactor>? SrcFactor { get; set; }
        public EnumString<GPUBlendFactor>? DstFactor { get; set; }
    }
}
