/*
 * Holds RTCP settings: a Cname string and a reduced-size flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCRtcpParameters
    {
        public string? Cname { get; set; }
        public bool? ReducedSize { get; set; }
    }
}
