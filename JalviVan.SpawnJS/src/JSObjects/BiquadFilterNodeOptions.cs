/*
 * Biquad filter node options. Every property is nullable, and the channel settings are plain
 * strings.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class BiquadFilterNodeOptions
    {
        public string? Type { get; set; }
        /// <summary>
        /// Pins the JSON name to an upper-case Q, which a camel-case naming policy would otherwise
        /// lower-case.
        /// </summary>
        [JsonPropertyName("Q")]
        public float? Q { get; set; }
        public float? Detune { get; set; }
        public float? Frequency { get; set; }
        public float? Gain { get; set; }
        public int? ChannelCount { get; set; }
        public string? ChannelCountMode { get; set; }
        public string? ChannelInterpretation { get; set; }
    }
}
