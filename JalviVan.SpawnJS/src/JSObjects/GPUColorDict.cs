/*
 * RGBA colour of four non-nullable doubles, so an unset instance holds 0, 0, 0, 0.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUColorDict
    {
        public double R { get; set; }
        public double G { get; set; }
        public double B { get; set; }
        public double A { get; set; }
    }
}
