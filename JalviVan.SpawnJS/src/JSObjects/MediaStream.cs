/*
 * Wraps a JS MediaStream; the constructor only hands its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class MediaStream : SpawnJSObject
    {
        public MediaStream(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
