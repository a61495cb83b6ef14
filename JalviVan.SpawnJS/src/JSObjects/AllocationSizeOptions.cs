/*
 * Allocation-size options: an optional rectangle and an optional list of layouts.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AllocationSizeOptions
    {
        public VideoFrameRect? Rect { get; set; }
        public List<VideoFrameLayout>? Layout { get; set; }
    }
}
