/*
 * Filters serial ports by USB vendor and product ids, given as ushort values, or by a Bluetooth
 * service class id string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class SerialPortFilter
    {
        public ushort? UsbVendorId { get; set; }
        public ushort? UsbProductId { get; set; }
        public string? BluetoothServiceClassId { get; set; }
    }
}
