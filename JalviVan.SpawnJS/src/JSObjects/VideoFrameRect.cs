/*
 * An integer rectangle given by its X and Y origin, width and height.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoFrameRect
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
