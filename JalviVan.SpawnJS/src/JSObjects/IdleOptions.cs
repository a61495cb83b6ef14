/*
 * Options holding a nullable Threshold long and an optional AbortSignal.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class IdleOptions
    {
        public long? Threshold { get; set; }
        public AbortSignal? Signal { get; set; }
    }
}
