/*
 * Geolocation position holding optional coordinates and an EpochDateTime timestamp.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GeolocationPosition
    {
        public GeolocationCoordinates? Coords { get; set; }
        public EpochDateTime? Timestamp { get; set; }
    }
}
