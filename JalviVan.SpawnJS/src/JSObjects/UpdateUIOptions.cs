/*
 * A [JSPoco] data class with an optional icon list and title.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class UpdateUIOptions
    {
        public List<IconInfo>? Icons { get; set; }
        public string? Title { get; set; }
    }
}
