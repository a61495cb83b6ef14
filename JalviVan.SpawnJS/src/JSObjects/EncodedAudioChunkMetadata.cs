/*
 * Audio chunk metadata carrying an optional decoder config.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EncodedAudioChunkMetadata
    {
        public AudioDecoderConfig? DecoderConfig { get; set; }
    }
}
