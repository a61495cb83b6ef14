/*
 * Video element type, derived from HTMLMediaElement and in turn from HTMLElement, that adds
 * nothing.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class HTMLVideoElement : HTMLMediaElement
    {
        public HTMLVideoElement(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
