/*
 * Wraps a referenced JS CaptureController. DisplayMediaStreamOptions.Controller holds one.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class CaptureController : SpawnJSObject
    {
        public CaptureController(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
