/*
 * Flags enum of ten single-bit buffer usages, 0x1 through 0x200, combined with |; for example,
 * Vertex | CopyDst gives 0x20 + 0x8 = 0x28.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [Flags]
    public enum GPUBufferUsage
    {
        MapRead = 0x1,
        MapWrite = 0x2,
        CopySrc = 0x4,
        CopyDst = 0x8,
        Index = 0x10,
        Vertex = 0x20,
        Uniform = 0x40,
        Storage = 0x80,
        Indirect = 0x100,
        QueryResolve = 0x200,
    }
}
