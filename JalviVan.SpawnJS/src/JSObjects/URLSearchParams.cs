/*
 * Wraps a JS URLSearchParams; the constructor only hands its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class URLSearchParams : SpawnJSObject
    {
        public URLSearchParams(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
