/*
 * Wraps a referenced JS Blob. The File wrapper derives from it.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class Blob : SpawnJSObject
    {
        public Blob(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
