/*
 * Video encoding config: a content type, an int width and height, and a float bitrate and
 * framerate, all nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EncodingConfigurationVideo
    {
        public string? ContentType { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public float? Bitrate { get; set; }
        public float? Framerate { get; set; }
    }
}
