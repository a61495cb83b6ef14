/*
 * Pipeline layout type whose constructor forwards its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class GPUPipelineLayout : SpawnJSObject
    {
        public GPUPipelineLayout(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
