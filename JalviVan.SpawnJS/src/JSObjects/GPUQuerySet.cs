/*
 * Query set type whose constructor forwards its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class GPUQuerySet : SpawnJSObject
    {
        public GPUQuerySet(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
