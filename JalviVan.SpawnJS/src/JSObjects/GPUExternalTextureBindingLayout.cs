namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUExternalTextureBindingLayout
    {
    }
}
