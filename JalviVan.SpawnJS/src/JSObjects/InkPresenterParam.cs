/*
 * Ink presenter parameter holding an optional presentation area Element.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class InkPresenterParam
    {
        public Element? PresentationArea { get; set; }
    }
}
