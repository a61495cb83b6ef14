/*
 * Wraps a referenced JS encoded audio chunk. The encoder output callbacks receive one.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class EncodedAudioChunk : SpawnJSObject
    {
        public EncodedAudioChunk(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
