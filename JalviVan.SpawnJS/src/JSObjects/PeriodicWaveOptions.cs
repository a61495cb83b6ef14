/*
 * Holds options for a periodic wave: the real and imaginary coefficient arrays, a normalization
 * switch, and channel settings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class PeriodicWaveOptions
    {
        public Float32Array? Real { get; set; }
        public Float32Array? Imag { get; set; }
        public bool? DisableNormalization { get; set; }
        /// <summary>
        /// ChannelCount is a non-nullable uint, so it is 0 when not set.
        /// </summary>
        public uint ChannelCount { get; set; }
        public EnumString<ChannelCountMode>? ChannelCountMode { get; set; }
        public EnumString<ChannelInterpretation>? ChannelInterpretation { get; set; }
    }
}
