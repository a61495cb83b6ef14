/*
 * Holds the IgnoreBOM and Fatal decoder flags, each nullable so either can be left unset.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class TextDecoderOptions
    {
        public bool? IgnoreBOM { get; set; }
        public bool? Fatal { get; set; }
    }
}
