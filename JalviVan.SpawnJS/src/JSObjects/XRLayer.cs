/*
 * Wraps an XR layer JS object by reference; XRWebGLLayer derives from it.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class XRLayer : SpawnJSObject
    {
        public XRLayer(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
