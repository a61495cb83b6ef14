/*
 * Position coordinates: Latitude, Longitude and Accuracy are non-nullable doubles that always hold
 * a number, while Altitude, AltitudeAccuracy, Heading and Speed are nullable, so missing readings
 * stay null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GeolocationCoordinates
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Altitude { get; set; }
        public double Accuracy { get; set; }
        public double? AltitudeAccuracy { get; set; }
        public double? Heading { get; set; }
        public double? Speed { get; set; }
    }
}
