/*
 * HID request options: one sequence of filters to match and one of filters to exclude.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class HIDDeviceRequestOptions
    {
        public IEnumerable<HIDDeviceFilter>? Filters { get; set; }
        public IEnumerable<HIDDeviceFilter>? ExclusionFilters { get; set; }
    }
}
