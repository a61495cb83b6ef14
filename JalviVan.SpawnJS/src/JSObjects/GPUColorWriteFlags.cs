/*
 * Colour write bits; All is 0xF, the sum 1 + 2 + 4 + 8 of the four channel bits.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [Flags]
    public enum GPUColorWriteFlags
    {
        Red = 0x1,
        Green = 0x2,
        Blue = 0x4,
        Alpha = 0x8,
        All = 0xF,
    }
}
