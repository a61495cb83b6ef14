/*
 * Holds the setup for a control transfer: the request type and recipient as strings, and the
 * request, value and index as optional ints.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class USBControlTransferParameters
    {
        public string? RequestType { get; set; }
        public string? Recipient { get; set; }
        public int? Request { get; set; }
        public int? Value { get; set; }
        public int? Index { get; set; }
    }
}
