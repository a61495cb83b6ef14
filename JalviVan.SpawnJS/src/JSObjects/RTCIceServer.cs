/*
 * Describes one ICE server: a credential, a username, and either a single URL string or an array
 * of them.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RTCIceServer
    {
        public string? Credential { get; set; }
        public Union<string, string[]>? Urls { get; set; }
        public string? Username { get; set; }
    }
}
