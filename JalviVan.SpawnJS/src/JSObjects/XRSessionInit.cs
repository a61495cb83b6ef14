/*
 * A session request: lists of required and optional feature names, and DOM overlay options.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRSessionInit
    {
        public IEnumerable<string>? RequiredFeatures { get; set; }
        public IEnumerable<string>? OptionalFeatures { get; set; }
        public XRDOMOverlayInit? DomOverlay { get; set; }
    }
}
