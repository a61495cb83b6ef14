/*
 * Describes a scroll target as integer Top and Left offsets plus a behaviour string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ScrollOptions
    {
        public int? Top { get; set; }
        public int? Left { get; set; }
        public string? Behavior { get; set; }
    }
}
