/*
 * Device request options: inclusion and exclusion filter sequences, optional services, optional
 * manufacturer ids as ints, and a nullable accept-all flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class BluetoothDeviceOptions
    {
        public IEnumerable<BluetoothDeviceFilter>? Filters { get; set; }
        public IEnumerable<BluetoothDeviceFilter>? ExclusionFilters { get; set; }
        public IEnumerable<string>? OptionalServices { get; set; }
        public IEnumerable<int>? OptionalManufacturerData { get; set; }
        public bool? AcceptAllDevices { get; set; }
    }
}
