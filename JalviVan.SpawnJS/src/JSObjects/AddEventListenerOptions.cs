/*
 * Event-listener options. Capture always holds a value, false unless set, while the others may
 * stay null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AddEventListenerOptions
    {
        public bool Capture { get; set; }
        public bool? Once { get; set; }
        public bool? Passive { get; set; }
        public AbortSignal? Signal { get; set; }
    }
}
