/*
 * Wraps an XR rigid transform JS object held by reference.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class XRRigidTransform : SpawnJSObject
    {
        public XRRigidTransform(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
