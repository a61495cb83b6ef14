/*
 * Wraps a writable stream controller JS object held by reference.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class WritableStreamDefaultController : SpawnJSObject
    {
        public WritableStreamDefaultController(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
