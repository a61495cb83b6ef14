/*
 * Reports what a media track supports. Numeric properties are given as DoubleRange or ULongRange
 * bounds, on/off features as bool arrays, and modes as arrays of EnumString values. Every member
 * is nullable, so a property the track does not report stays null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaTrackCapabilities
    {
        public EnumString<WhiteBalanceModeEnum>[]? WhiteBalanceMode { get; set; }
        public DoubleRange? Sharpness { get; set; }
        public DoubleRange? Saturation { get; set; }
        public DoubleRange? ExposureCompensation { get; set; }
        public DoubleRange? Contrast { get; set; }
        public DoubleRange? ColorTemperature { get; set; }
        public DoubleRange? Brightness { get; set; }
        /// <summary>
        /// Width, Height, SampleRate, SampleSize and ChannelCount use ULongRange, whose Min, Max
        /// and Step are uint values.
        /// </summary>
        public ULongRange? Width { get; set; }
        public ULongRange? Height { get; set; }
        public DoubleRange? AspectRatio { get; set; }
        public DoubleRange? FrameRate { get; set; }
        public EnumString<VideoFacingModeEnum>[]? FacingMode { get; set; }
        public EnumString<VideoResizeModeEnum>[]? ResizeMode { get; set; }
        public ULongRange? SampleRate { get; set; }
        public ULongRange? SampleSize { get; set; }
        /// <summary>
        /// These features are bool arrays rather than single bools, so more than one supported
        /// state can be listed, for example both true and false.
        /// </summary>
        public bool[]? EchoCancellation { get; set; }
        public bool[]? AutoGainControl { get; set; }
        public bool[]? NoiseSuppression { get; set; }
        public DoubleRange? Latency { get; set; }
        public ULongRange? ChannelCount { get; set; }
        public string? DeviceId { get; set; }
        public string? GroupId { get; set; }
        public bool[]? BackgroundBlur { get; set; }
    }
}
