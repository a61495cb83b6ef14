/*
 * Holds save-file picker options: a suggested name, the exclude-accept-all flag and a list of
 * accepted file types.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ShowSaveFilePickerOptions
    {
        public string? SuggestedName { get; set; }
        public bool? ExcludeAcceptAllOption { get; set; }
        public List<FilePickerType>? Types { get; set; }
    }
}
