/*
 * Intersection observer init: a root Element, a RootMargin string, and Threshold typed as a Union
 * of double and double[].
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class IntersectionObserverInit
    {
        public Element? Root { get; set; }
        public string? RootMargin { get; set; }
        public Union<double, double[]>? Threshold { get; set; }
    }
}
