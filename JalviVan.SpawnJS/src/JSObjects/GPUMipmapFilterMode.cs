/*
 * Mipmap filter mode enum: Nearest is 0 and Linear is 1.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUMipmapFilterMode
    {
        Nearest,
        Linear,
    }
}
