/*
 * Single-member enum, Auto, with value 0, which is also the type's default.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUAutoLayoutMode
    {
        Auto,
    }
}
