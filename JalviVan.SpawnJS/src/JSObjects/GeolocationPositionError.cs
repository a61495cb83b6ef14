/*
 * Position error with a ushort Code, 0 by default, and an optional Message.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GeolocationPositionError
    {
        public ushort Code { get; set; }
        public string? Message { get; set; }
    }
}
