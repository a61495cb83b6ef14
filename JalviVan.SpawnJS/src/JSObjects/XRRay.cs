/*
 * Wraps an XR ray JS object that crosses by reference.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class XRRay : SpawnJSObject
    {
        public XRRay(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
