/*
 * Image data settings with nullable ColorSpace and PixelFormat strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ImageDataSettings
    {
        public string? ColorSpace { get; set; }
        public string? PixelFormat { get; set; }
    }
}
