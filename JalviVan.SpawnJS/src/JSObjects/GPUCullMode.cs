/*
 * Cull mode enum: None is 0, Front is 1 and Back is 2, by declaration order.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUCullMode
    {
        None,
        Front,
        Back,
    }
}
