/*
 * Holds the kind string for a generated media stream track.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaStreamTrackGeneratorOptions
    {
        public string? Kind { get; set; }
    }
}
