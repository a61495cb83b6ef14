/*
 * Setup for a cube XR layer. It needs a view pixel size and takes an optional space, color and
 * depth formats, a static flag, a layout, a mip level count and an orientation.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRCubeLayerInit
    {
        public XRSpace? Space { get; set; }
        public int ViewPixelWidth { get; set; }
        public int ViewPixelHeight { get; set; }
        public uint? ColorFormat { get; set; }
        public uint? DepthFormat { get; set; }
        public bool? IsStatic { get; set; }
        public string? Layout { get; set; }
        public int? MipLevels { get; set; }
        public DOMPointReadOnly? Orientation { get; set; }
    }
}
