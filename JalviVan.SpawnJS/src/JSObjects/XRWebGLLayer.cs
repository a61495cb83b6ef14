/*
 * Wraps an XR WebGL layer JS object; as an XRLayer subclass it can stand in an XRLayer list.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class XRWebGLLayer : XRLayer
    {
        public XRWebGLLayer(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
