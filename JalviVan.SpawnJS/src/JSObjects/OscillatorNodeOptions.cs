/*
 * Configures an oscillator: its waveform type, frequency and detune, an optional periodic wave,
 * and channel settings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class OscillatorNodeOptions
    {
        public EnumString<OscillatorType>? Type { get; set; }
        public float? Frequency { get; set; }
        public float? Detune { get; set; }
        public PeriodicWave? PeriodicWave { get; set; }
        /// <summary>
        /// ChannelCount is a non-nullable uint, so when it is not set its value is 0, not null.
        /// </summary>
        public uint ChannelCount { get; set; }
        public EnumString<ChannelCountMode>? ChannelCountMode { get; set; }
        public EnumString<ChannelInterpretation>? ChannelInterpretation { get; set; }
    }
}
