/*
 * 2D origin of two non-nullable uints, both 0 by default.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUOrigin2DDict
    {
        public uint X { get; set; }
        public uint Y { get; set; }
    }
}
