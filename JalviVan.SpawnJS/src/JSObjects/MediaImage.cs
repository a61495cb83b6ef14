/*
 * Media image with Src, Sizes and Type, each a nullable string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaImage
    {
        public string? Src { get; set; }
        public string? Sizes { get; set; }
        public string? Type { get; set; }
    }
}
