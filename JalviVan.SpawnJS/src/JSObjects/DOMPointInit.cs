/*
 * Point init. All four coordinates are 0 unless set, W included.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class DOMPointInit
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public double W { get; set; }
    }
}
