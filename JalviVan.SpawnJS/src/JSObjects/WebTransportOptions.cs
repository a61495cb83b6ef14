/*
 * WebTransport options: pooling and unreliable-transport flags, a list of server certificate
 * hashes, and a congestion control string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class WebTransportOptions
    {
        public bool? AllowPooling { get; set; }
        public bool? RequireUnreliable { get; set; }
        public List<WebTransportHash>? ServerCertificateHashes { get; set; }
        public string? CongestionControl { get; set; }
    }
}
