/*
 * Event init options: bubbles, cancelable and composed as nullable bools.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EventOptions
    {
        public bool? Bubbles { get; set; }
        public bool? Cancelable { get; set; }
        public bool? Composed { get; set; }
    }
}
