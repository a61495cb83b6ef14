/*
 * Carries the title, artist and album strings and an artwork image array for media metadata, each
 * one optional.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaMetadataInit
    {
        public string? Title { get; set; }
        public string? Artist { get; set; }
        public string? Album { get; set; }
        public MediaImage[]? Artwork { get; set; }
    }
}
