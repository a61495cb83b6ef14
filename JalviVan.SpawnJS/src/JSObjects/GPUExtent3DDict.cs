/*
 * 3D extent in which Width is a non-nullable uint, 0 by default, while Height and
 * DepthOrArrayLayers are nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUExtent3DDict
    {
        public uint Width { get; set; }
        public uint? Height { get; set; }
        public uint? DepthOrArrayLayers { get; set; }
    }
}
