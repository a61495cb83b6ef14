/*
 * Lock request options: a Mode string, IfAvailable and Steal flags, and an AbortSignal, all
 * nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class LockRequestOptions
    {
        public string? Mode { get; set; }
        public bool? IfAvailable { get; set; }
        public bool? Steal { get; set; }
        public AbortSignal? Signal { get; set; }
    }
}
