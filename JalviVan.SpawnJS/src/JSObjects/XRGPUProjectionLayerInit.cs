/*
 * Color and depth-stencil format strings and an optional scale factor for a GPU projection layer.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRGPUProjectionLayerInit
    {
        public string? ColorFormat { get; set; }
        public string? DepthStencilFormat { get; set; }
        public float? ScaleFactor { get; set; }
    }
}
