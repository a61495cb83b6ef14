/*
 * 3D origin of X, Y and Z uints, each 0 by default.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUOrigin3DDict
    {
        public uint X { get; set; }
        public uint Y { get; set; }
        public uint Z { get; set; }
    }
}
