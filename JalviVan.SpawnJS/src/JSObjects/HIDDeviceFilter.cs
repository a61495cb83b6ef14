/*
 * HID device filter with vendor, product, usage page and usage, each a nullable ushort.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class HIDDeviceFilter
    {
        public ushort? VendorId { get; set; }
        public ushort? ProductId { get; set; }
        public ushort? UsagePage { get; set; }
        public ushort? Usage { get; set; }
    }
}
