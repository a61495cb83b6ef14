/*
 * Requests track settings. Each numeric member takes either a bare number or a range object. Each
 * string member takes one string, a string array or a ConstrainDOMStringParameters object. Each
 * feature flag takes a bool or a ConstrainBooleanParameters object. WhiteBalanceMode is the only
 * member that is a plain array, of EnumString values, with no union. Members left null stay null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaTrackConstraints
    {
        public EnumString<WhiteBalanceModeEnum>[]? WhiteBalanceMode { get; set; }
        /// <summary>
        /// The double-valued members pair a double with ConstrainDoubleRange, so a caller gives
        /// either an exact value or a range object.
        /// </summary>
        public Union<double, ConstrainDoubleRange>? Sharpness { get; set; }
        public Union<double, ConstrainDoubleRange>? Saturation { get; set; }
        public Union<double, ConstrainDoubleRange>? ExposureCompensation { get; set; }
        public Union<double, ConstrainDoubleRange>? Contrast { get; set; }
        public Union<double, ConstrainDoubleRange>? ColorTemperature { get; set; }
        public Union<double, ConstrainDoubleRange>? Brightness { get; set; }
        /// <summary>
        /// Width, Height, SampleRate, SampleSize and ChannelCount instead pair a ulong with
        /// ConstrainULongRange.
        /// </summary>
        public Union<ulong, ConstrainULongRange>? Width { get; set; }
        public Union<ulong, ConstrainULongRange>? Height { get; set; }
        public Union<double, ConstrainDoubleRange>? AspectRatio { get; set; }
        public Union<double, ConstrainDoubleRange>? FrameRate { get; set; }
        /// <summary>
        /// FacingMode, ResizeMode, DeviceId and GroupId accept one string, several strings, or a
        /// parameters object, so one id or a list of ids can be given.
        /// </summary>
        public Union<string, string[], ConstrainDOMStringParameters>? FacingMode { get; set; }
        public Union<string, string[], ConstrainDOMStringParameters>? ResizeMode { get; set; }
        public Union<ulong, ConstrainULongRange>? SampleRate { get; set; }
        public Union<ulong, ConstrainULongRange>? SampleSize { get; set; }
        public Union<bool, ConstrainBooleanParameters>? EchoCancellation { get; set; }
        public Union<bool, ConstrainBooleanParameters>? AutoGainControl { get; set; }
        public Union<bool, ConstrainBooleanParameters>? NoiseSuppression { get; set; }
        public Union<double, ConstrainDoubleRange>? Latency { get; set; }
        public Union<ulong, ConstrainULongRange>? ChannelCount { get; set; }
        public Union<string, string[], ConstrainDOMStringParameters>? DeviceId { get; set; }
        public Union<string, string[], ConstrainDOMStringParameters>? GroupId { get; set; }
        public Union<bool, ConstrainBooleanParameters>? BackgroundBlur { get; set; }
    }
}
