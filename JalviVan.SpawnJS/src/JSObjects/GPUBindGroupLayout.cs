/*
 * Bind group layout type whose constructor passes its reference unchanged to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class GPUBindGroupLayout : SpawnJSObject
    {
        public GPUBindGroupLayout(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
