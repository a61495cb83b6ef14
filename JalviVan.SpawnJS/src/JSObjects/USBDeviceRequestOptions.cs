/*
 * Holds device request options: a set of filters to match and a set of filters to exclude, each
 * given as any sequence.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class USBDeviceRequestOptions
    {
        public IEnumerable<USBDeviceFilter>? Filters { get; set; }
        public IEnumerable<USBDeviceFilter>? ExclusionFilters { get; set; }
    }
}
