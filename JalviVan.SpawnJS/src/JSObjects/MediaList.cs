/*
 * Wraps a JS MediaList; the constructor only hands its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class MediaList : SpawnJSObject
    {
        public MediaList(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
