/*
 * Setup for an XR WebGL layer: five non-nullable buffer and depth flags and a framebuffer scale
 * factor, which read false or 0 when unset.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRWebGLLayerInit
    {
        public bool Antialias { get; set; }
        public bool Depth { get; set; }
        public bool Stencil { get; set; }
        public bool Alpha { get; set; }
        public bool IgnoreDepthValues { get; set; }
        public float FramebufferScaleFactor { get; set; }
    }
}
