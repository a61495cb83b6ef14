/*
 * Wraps an XR space JS object that crosses by reference.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class XRSpace : SpawnJSObject
    {
        public XRSpace(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
