/*
 * Wraps a referenced JS AudioBuffer object and adds no members.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class AudioBuffer : SpawnJSObject
    {
        public AudioBuffer(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
