/*
 * Decoding configuration. It reuses the encoding audio and video config types.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class DecodingConfiguration
    {
        public string? Type { get; set; }
        public EncodingConfigurationAudio? Audio { get; set; }
        public EncodingConfigurationVideo? Video { get; set; }
    }
}
