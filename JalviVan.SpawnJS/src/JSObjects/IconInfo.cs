/*
 * Icon description with Src, Sizes, Type and Label, all nullable strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class IconInfo
    {
        public string? Src { get; set; }
        public string? Sizes { get; set; }
        public string? Type { get; set; }
        public string? Label { get; set; }
    }
}
