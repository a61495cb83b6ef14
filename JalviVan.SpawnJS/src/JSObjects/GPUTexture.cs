/*
 * GPU texture type whose constructor forwards its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class GPUTexture : SpawnJSObject
    {
        public GPUTexture(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
