/*
 * Double constraint range with exact, ideal, bounds and step values. Each is nullable, so any that
 * are not set stay null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ConstrainDoubleRange
    {
        public double? Exact { get; set; }
        public double? Ideal { get; set; }
        public double? Max { get; set; }
        public double? Min { get; set; }
        public double? Step { get; set; }
    }
}
