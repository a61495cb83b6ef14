/*
 * Encoder support result: a Supported flag and the config it concerns.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioEncoderSupport
    {
        public bool Supported { get; set; }
        public AudioEncoderConfig? Config { get; set; }
    }
}
