/*
 * Unsigned constraint range held in uint, so values cannot go negative or exceed uint.MaxValue.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ConstrainULongRange
    {
        public uint? Exact { get; set; }
        public uint? Ideal { get; set; }
        public uint? Max { get; set; }
        public uint? Min { get; set; }
        public uint? Step { get; set; }
    }
}
