/*
 * Describes a point with integer X and Y coordinates.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class Point2D
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
