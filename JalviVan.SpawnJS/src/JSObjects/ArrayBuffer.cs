/*
 * Wraps a referenced JS ArrayBuffer. ByteLength and ReadBytes are declared in its other part.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public partial class ArrayBuffer : SpawnJSObject
    {
        public ArrayBuffer(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
