/*
 * Texture view type whose constructor forwards its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class GPUTextureView : SpawnJSObject
    {
        public GPUTextureView(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
