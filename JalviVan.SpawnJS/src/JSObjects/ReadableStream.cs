/*
 * Wraps a JS ReadableStream; the constructor only hands its reference to SpawnJSObject.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class ReadableStream : SpawnJSObject
    {
        public ReadableStream(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
