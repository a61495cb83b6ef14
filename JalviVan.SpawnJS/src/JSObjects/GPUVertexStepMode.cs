/*
 * Vertex step mode enum: Vertex is 0, the default, and Instance is 1.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum GPUVertexStepMode
    {
        Vertex,
        Instance,
    }
}
