/*
 * Holds a session description: a type string and the SDP text.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCSessionDescription
    {
        public string? Type { get; set; }
        public string? Sdp { get; set; }
    }
}
