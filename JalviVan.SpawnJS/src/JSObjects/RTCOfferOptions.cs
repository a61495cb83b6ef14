/*
 * Holds offer options, which contain only an optional ICE restart flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCOfferOptions
    {
        public bool? IceRestart { get; set; }
    }
}
