/*
 * Describes a range with an optional minimum, maximum and step, each stored as a uint.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ULongRange
    {
        public uint? Max { get; set; }
        public uint? Min { get; set; }
        public uint? Step { get; set; }
    }
}
