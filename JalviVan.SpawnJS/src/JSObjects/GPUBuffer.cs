/*
 * GPU buffer type whose constructor only forwards its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class GPUBuffer : SpawnJSObject
    {
        public GPUBuffer(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
