/*
 * A video decoder setup: codec string, coded and display-aspect sizes, and hardware-acceleration
 * and latency hints.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoDecoderConfig
    {
        public string? Codec { get; set; }
        /// <summary>
        /// The value is one of three arms, and UnionConverter writes the arm it was stored as.
        /// </summary>
        public Union<ArrayBuffer, DataView, byte[]>? Description { get; set; }
        public int? CodedWidth { get; set; }
        public int? CodedHeight { get; set; }
        public int? DisplayAspectWidth { get; set; }
        public int? DisplayAspectHeight { get; set; }
        public string? HardwareAcceleration { get; set; }
        public bool? OptimizeForLatency { get; set; }
    }
}
