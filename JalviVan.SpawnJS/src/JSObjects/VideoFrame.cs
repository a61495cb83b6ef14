/*
 * Wraps a JS video frame that crosses by reference; ReferenceConverter builds it through this
 * constructor.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class VideoFrame : SpawnJSObject
    {
        public VideoFrame(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
