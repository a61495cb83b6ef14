/*
 * Texture binding layout with sample type and view dimension strings plus a nullable Multisampled
 * flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUTextureBindingLayout
    {
        public string? SampleType { get; set; }
        public string? ViewDimension { get; set; }
        public bool? Multisampled { get; set; }
    }
}
