/*
 * Image bitmap options: orientation, alpha premultiplication, colour space conversion and resize
 * quality as strings, plus nullable ResizeWidth and ResizeHeight ints.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ImageBitmapOptions
    {
        public string? ImageOrientation { get; set; }
        public string? PremultiplyAlpha { get; set; }
        public string? ColorSpaceConversion { get; set; }
        public int? ResizeWidth { get; set; }
        public int? ResizeHeight { get; set; }
        public string? ResizeQuality { get; set; }
    }
}
