/*
 * Wraps a JavaScript Uint8Array object reference as a TypedArray.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public partial class Uint8Array : TypedArray
    {
        public Uint8Array(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
