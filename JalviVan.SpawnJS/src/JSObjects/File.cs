/*
 * Wraps a referenced JS File and builds on the Blob wrapper.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class File : Blob
    {
        public File(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
