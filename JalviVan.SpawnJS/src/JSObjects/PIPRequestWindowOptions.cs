/*
 * Gives a requested picture-in-picture window size as two ints, and both are 0 when not set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class PIPRequestWindowOptions
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
