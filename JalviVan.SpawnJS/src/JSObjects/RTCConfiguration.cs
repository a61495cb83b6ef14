/*
 * Holds peer connection settings: ICE servers, certificates, bundle, transport and mux policies,
 * the candidate pool size and the peer identity. The policies are kept as strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCConfiguration
    {
        public string? SdpSemantics { get; set; }
        public RTCIceServer[]? IceServers { get; set; }
        public string? BundlePolicy { get; set; }
        public RTCCertificate[]? Certificates { get; set; }
        /// <summary>
        /// IceCandidatePoolSize is a ushort, so it holds values from 0 to 65535.
        /// </summary>
        public ushort? IceCandidatePoolSize { get; set; }
        public string? IceTransportPolicy { get; set; }
        public string? PeerIdentity { get; set; }
        public string? RtcMuxPolicy { get; set; }
    }
}
