/*
 * Geolocation request options: nullable MaximumAge, Timeout and EnableHighAccuracy, each null
 * until set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GeolocationOptions
    {
        public long? MaximumAge { get; set; }
        public long? Timeout { get; set; }
        public bool? EnableHighAccuracy { get; set; }
    }
}
