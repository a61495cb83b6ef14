/*
 * GPU device type whose constructor forwards its reference unchanged to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class GPUDevice : SpawnJSObject
    {
        public GPUDevice(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
