/*
 * Wraps a JS TypedArray; the constructor only hands its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class TypedArray : SpawnJSObject
    {
        public TypedArray(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
