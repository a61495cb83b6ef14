/*
 * MIDI access options with nullable Sysex and Software flags.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MIDIAccessOptions
    {
        public bool? Sysex { get; set; }
        public bool? Software { get; set; }
    }
}
