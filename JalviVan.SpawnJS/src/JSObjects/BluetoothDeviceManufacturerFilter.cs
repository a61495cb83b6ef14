/*
 * Manufacturer-data filter. CompanyIdentifier is 0 unless set, and DataPrefix and Mask are
 * optional byte arrays.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class BluetoothDeviceManufacturerFilter
    {
        public int CompanyIdentifier { get; set; }
        public byte[]? DataPrefix { get; set; }
        public byte[]? Mask { get; set; }
    }
}
