/*
 * Describes one send encoding: an active flag, maximum bitrate and frame rate as ints, a priority,
 * a Rid and a float resolution scale factor.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCMediaEncoding
    {
        public bool? Active { get; set; }
        public int? MaxBitrate { get; set; }
        public int? MaxFramerate { get; set; }
        public string? Priority { get; set; }
        public string? Rid { get; set; }
        public float? ScaleResolutionDownBy { get; set; }
    }
}
