/*
 * Wraps a referenced JS encoded video chunk and adds no members.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class EncodedVideoChunk : SpawnJSObject
    {
        public EncodedVideoChunk(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
