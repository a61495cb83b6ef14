/*
 * One Bluetooth device filter with service, name, name-prefix and manufacturer-data criteria, each
 * of them nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class BluetoothDeviceFilter
    {
        public string[]? Services { get; set; }
        public string? Name { get; set; }
        public string? NamePrefix { get; set; }
        public List<BluetoothDeviceManufacturerFilter>? ManufacturerData { get; set; }
    }
}
