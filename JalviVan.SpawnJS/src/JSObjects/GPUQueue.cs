/*
 * GPU queue type whose constructor forwards its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class GPUQueue : SpawnJSObject
    {
        public GPUQueue(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
