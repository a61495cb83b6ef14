/*
 * Shader module type whose constructor forwards its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class GPUShaderModule : SpawnJSObject
    {
        public GPUShaderModule(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
