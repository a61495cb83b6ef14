/*
 * Media element type that inherits TagName, which reads tagName, from HTMLElement.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class HTMLMediaElement : HTMLElement
    {
        public HTMLMediaElement(SpawnJSObjectReference _ref) : base(_ref)
        {
        }
    }
}
