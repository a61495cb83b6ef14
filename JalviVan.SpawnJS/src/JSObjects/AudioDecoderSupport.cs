/*
 * Decoder support result: a Supported flag and the config it concerns.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioDecoderSupport
    {
        public bool Supported { get; set; }
        public AudioDecoderConfig? Config { get; set; }
    }
}
