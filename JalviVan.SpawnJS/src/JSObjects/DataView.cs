/*
 * Wraps a referenced JS DataView. Several Union byte-source properties accept one.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class DataView : SpawnJSObject
    {
        public DataView(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
