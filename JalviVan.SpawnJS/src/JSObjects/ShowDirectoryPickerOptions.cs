/*
 * Holds directory picker options: an id, a mode and a starting location, all as strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ShowDirectoryPickerOptions
    {
        public string? Id { get; set; }
        public string? Mode { get; set; }
        public string? StartIn { get; set; }
    }
}
