/*
 * Render state settings: an optional depth range, a passthrough flag, an inline vertical field of
 * view, a base WebGL layer, and a layer sequence that ArrayConverter sends as a JS array.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRRenderStateInit
    {
        public double? DepthNear { get; set; }
        public double? DepthFar { get; set; }
        public bool? PassthroughFullyObscured { get; set; }
        public double? InlineVerticalFieldOfView { get; set; }
        public XRWebGLLayer? BaseLayer { get; set; }
        public IEnumerable<XRLayer>? Layers { get; set; }
    }
}
