/*
 * Holds the Fatal and IgnoreBOM flags for a decoder stream, each nullable so either can be left
 * unset.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class TextDecoderStreamOptions
    {
        public bool? Fatal { get; set; }
        public bool? IgnoreBOM { get; set; }
    }
}
