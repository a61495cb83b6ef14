/*
 * Holds an optional abort signal for watching advertisements.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class WatchAdvertisementsOptions
    {
        public AbortSignal? Signal { get; set; }
    }
}
