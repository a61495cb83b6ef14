/*
 * Describes one ICE candidate: the candidate string, the media id, the media line index and the
 * username fragment.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCIceCandidateInfo
    {
        public string? Candidate { get; set; }
        public string? SdpMid { get; set; }
        public int? SdpMLineIndex { get; set; }
        public string? UsernameFragment { get; set; }
    }
}
