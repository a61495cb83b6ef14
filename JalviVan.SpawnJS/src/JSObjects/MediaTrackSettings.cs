/*
 * Reports the values a track is using. Each value is a single nullable value rather than a range
 * or a union, and together they cover device identity, audio processing, video geometry, display
 * capture and camera image controls.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaTrackSettings
    {
        public string? DeviceId { get; set; }
        public string? GroupId { get; set; }
        public bool? AutoGainControl { get; set; }
        /// <summary>
        /// ChannelCount is a double here, while Width, Height, SampleRate and SampleSize are uint
        /// values.
        /// </summary>
        public double? ChannelCount { get; set; }
        public bool? EchoCancellation { get; set; }
        public double? Latency { get; set; }
        public bool? NoiseSuppression { get; set; }
        public uint? SampleRate { get; set; }
        public uint? SampleSize { get; set; }
        public double? AspectRatio { get; set; }
        public string? FacingMode { get; set; }
        public double? FrameRate { get; set; }
        public uint? Height { get; set; }
        public uint? Width { get; set; }
        public string? ResizeMode { get; set; }
        public string? Cursor { get; set; }
        public string? DisplaySurface { get; set; }
        public bool? LogicalSurface { get; set; }
        public bool? BackgroundBlur { get; set; }
        public double? Brightness { get; set; }
        public double? ColorTemperature { get; set; }
        public double? Contrast { get; set; }
        public double? ExposureCompensation { get; set; }
        public double? ExposureTime { get; set; }
        public double? Saturation { get; set; }
        public double? Sharpness { get; set; }
        /// <summary>
        /// WhiteBalanceMode holds one EnumString value, while the capability and constraint types
        /// hold an array of them.
        /// </summary>
        public EnumString<WhiteBalanceModeEnum>? WhiteBalanceMode { get; set; }
    }
}
