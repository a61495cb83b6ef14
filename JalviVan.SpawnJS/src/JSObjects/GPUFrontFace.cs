/*
 * Front face winding enum: Ccw is 0, the default, and Cw is 1.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUFrontFace
    {
        Ccw,
        Cw,
    }
}
