/*
 * Configures a panner. It holds the panning and distance models as strings, the position and
 * orientation as separate coordinates, the distance and rolloff values, the sound cone angles and
 * gain, and the channel settings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class PannerOptions
    {
        public string? PanningModel { get; set; }
        public string? DistanceModel { get; set; }
        /// <summary>
        /// Position and orientation are split into separate X, Y and Z doubles rather than held in
        /// one vector type.
        /// </summary>
        public double? PositionX { get; set; }
        public double? PositionY { get; set; }
        public double? PositionZ { get; set; }
        public double? OrientationX { get; set; }
        public double? OrientationY { get; set; }
        public double? OrientationZ { get; set; }
        public double? RefDistance { get; set; }
        public double? MaxDistance { get; set; }
        public double? RolloffFactor { get; set; }
        public double? ConeInnerAngle { get; set; }
        public double? ConeOuterAngle { get; set; }
        public double? ConeOuterGain { get; set; }
        public int? ChannelCount { get; set; }
        /// <summary>
        /// ChannelCountMode and ChannelInterpretation are plain strings here, not the EnumString
        /// wrappers that OscillatorNodeOptions uses.
        /// </summary>
        public string? ChannelCountMode { get; set; }
        public string? ChannelInterpretation { get; set; }
    }
}
