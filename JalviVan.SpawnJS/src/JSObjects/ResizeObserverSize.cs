/*
 * Describes a measured size as block and inline extents, both doubles.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ResizeObserverSize
    {
        public double BlockSize { get; set; }
        public double InlineSize { get; set; }
    }
}
