/*
 * Double range with nullable Max, Min and Step values.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class DoubleRange
    {
        public double? Max { get; set; }
        public double? Min { get; set; }
        public double? Step { get; set; }
    }
}
