/*
 * Blend state pairing optional Color and Alpha blend components.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUBlendState
    {
        public GPUBlendComponent? Color { get; set; }
        public GPUBlendComponent? Alpha { get; set; }
    }
}
