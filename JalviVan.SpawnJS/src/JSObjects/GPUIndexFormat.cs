/*
 * Index format enum: Uint16 is 0 and Uint32 is 1.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUIndexFormat
    {
        Uint16,
        Uint32,
    }
}
