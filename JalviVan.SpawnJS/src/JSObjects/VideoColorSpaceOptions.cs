/*
 * Color space settings: primaries, transfer and matrix strings, and a full-range flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class VideoColorSpaceOptions
    {
        public string? Primaries { get; set; }
        public string? Transfer { get; set; }
        public string? Matrix { get; set; }
        public bool? FullRange { get; set; }
    }
}
