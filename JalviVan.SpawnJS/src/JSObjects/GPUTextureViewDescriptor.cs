/*
 * Texture view descriptor: format, dimension and aspect as strings, mip and array-layer ranges as
 * nullable int base and count pairs, and a Label.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUTextureViewDescriptor
    {
        public string? Format { get; set; }
        public string? Dimension { get; set; }
        public string? Aspect { get; set; }
        public int? BaseMipLevel { get; set; }
        public int? MipLevelCount { get; set; }
        public int? BaseArrayLayer { get; set; }
        public int? ArrayLayerCount { get; set; }
        public string? Label { get; set; }
    }
}
