/*
 * Wraps a referenced JS DOMException. The decoder and encoder error callbacks receive one.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class DOMException : SpawnJSObject
    {
        public DOMException(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
