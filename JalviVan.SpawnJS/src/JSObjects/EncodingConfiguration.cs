/*
 * Encoding configuration: a type string plus optional audio and video parts.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EncodingConfiguration
    {
        public string? Type { get; set; }
        public EncodingConfigurationAudio? Audio { get; set; }
        public EncodingConfigurationVideo? Video { get; set; }
    }
}
