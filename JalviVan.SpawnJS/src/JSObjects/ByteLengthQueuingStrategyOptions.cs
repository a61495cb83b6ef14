/*
 * Byte-length queuing strategy options. HighWaterMark is an int that is 0 unless set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ByteLengthQueuingStrategyOptions
    {
        public int HighWaterMark { get; set; }
    }
}
