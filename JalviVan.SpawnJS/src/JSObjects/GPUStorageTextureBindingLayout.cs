/*
 * Storage texture binding layout with Format, Access and ViewDimension as nullable strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUStorageTextureBindingLayout
    {
        public string? Format { get; set; }
        public string? Access { get; set; }
        public string? ViewDimension { get; set; }
    }
}
