/*
 * Wraps a JS MediaStreamTrack; the constructor only hands its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class MediaStreamTrack : SpawnJSObject
    {
        public MediaStreamTrack(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
