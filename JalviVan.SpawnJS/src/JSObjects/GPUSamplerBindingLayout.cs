/*
 * Sampler binding layout holding only an optional Type string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUSamplerBindingLayout
    {
        public string? Type { get; set; }
    }
}
