/*
 * Wraps a referenced JS array object. The type parameter adds no members.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class Array<T> : SpawnJSObject
    {
        public Array(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
