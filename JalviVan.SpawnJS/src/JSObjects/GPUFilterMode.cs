/*
 * Filter mode enum: Nearest is 0 and Linear is 1.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUFilterMode
    {
        Nearest,
        Linear,
    }
}
