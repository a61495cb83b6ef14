/*
 * An optional close code and reason string for a WebTransport session.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class WebTransportCloseInfo
    {
        public int? CloseCode { get; set; }
        public string? Reason { get; set; }
    }
}
