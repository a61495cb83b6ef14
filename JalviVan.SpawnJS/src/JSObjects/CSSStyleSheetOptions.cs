/*
 * Style sheet options: a base URL, a MediaList wrapper and a disabled flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CSSStyleSheetOptions
    {
        public string? BaseURL { get; set; }
        public MediaList? Media { get; set; }
        public bool? Disabled { get; set; }
    }
}
