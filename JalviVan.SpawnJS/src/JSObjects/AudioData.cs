/*
 * Wraps a referenced JS AudioData object and adds no members.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class AudioData : SpawnJSObject
    {
        public AudioData(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
