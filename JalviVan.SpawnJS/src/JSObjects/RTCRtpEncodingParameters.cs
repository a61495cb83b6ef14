/*
 * Describes one encoding entry: an active flag, bitrate, frame rate, scale-down factor,
 * scalability mode, priorities and a Rid.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCRtpEncodingParameters
    {
        public bool? Active { get; set; }
        /// <summary>
        /// MaxBitrate is a uint, while MaxFramerate and ScaleResolutionDownBy are doubles.
        /// </summary>
        public uint? MaxBitrate { get; set; }
        public double? MaxFramerate { get; set; }
        public double? ScaleResolutionDownBy { get; set; }
        public string? ScalabilityMode { get; set; }
        public string? Priority { get; set; }
        public string? NetworkPriority { get; set; }
        public string? Rid { get; set; }
    }
}
