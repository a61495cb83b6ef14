/*
 * Headers type whose constructor forwards its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class Headers : SpawnJSObject
    {
        public Headers(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
