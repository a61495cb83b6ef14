/*
 * Wraps a referenced JS DOMPointReadOnly object and adds no members.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class DOMPointReadOnly : SpawnJSObject
    {
        public DOMPointReadOnly(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
