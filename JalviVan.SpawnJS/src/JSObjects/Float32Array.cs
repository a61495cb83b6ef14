/*
 * Float32Array is a TypedArray whose only member passes its reference to the base constructor.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class Float32Array : TypedArray
    {
        public Float32Array(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
