/*
 * Names the HTML element used as the root of the XR DOM overlay.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRDOMOverlayInit
    {
        public HTMLElement? Root { get; set; }
    }
}
