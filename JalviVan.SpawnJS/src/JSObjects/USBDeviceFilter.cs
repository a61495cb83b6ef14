/*
 * Describes one USB device filter: vendor and product ids as ushort values, class, subclass and
 * protocol codes as bytes, and a serial number; fields that are not set stay null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class USBDeviceFilter
    {
        public ushort? VendorId { get; set; }
        public ushort? ProductId { get; set; }
        public byte? ClassCode { get; set; }
        public byte? SubclassCode { get; set; }
        public byte? ProtocolCode { get; set; }
        public string? SerialNumber { get; set; }
    }
}
