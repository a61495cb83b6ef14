/*
 * Picker file type: a description, and Accept mapping strings to string sequences.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class FilePickerType
    {
        public string? Description { get; set; }
        public Dictionary<string, IEnumerable<string>>? Accept { get; set; }
    }
}
