/*
 * Video encoder settings. Width and Height are the only non-nullable members, so they read 0 when
 * never set; the rest are optional rates, modes and hints.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoEncoderConfig
    {
        public string? Codec { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int? Bitrate { get; set; }
        public double? Framerate { get; set; }
        public string? BitrateMode { get; set; }
        public string? LatencyMode { get; set; }
        public string? HardwareAcceleration { get; set; }
        public string? Alpha { get; set; }
        public string? ScalabilityMode { get; set; }
    }
}
