/*
 * Clipboard item options holding one nullable PresentationStyle string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ClipboardItemOptions
    {
        public string? PresentationStyle { get; set; }
    }
}
