/*
 * Holds open-file picker options: the exclude-accept-all flag, a picker id, a multiple-selection
 * flag, and the accepted file types as any sequence.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ShowOpenFilePickerOptions
    {
        public bool? ExcludeAcceptAllOption { get; set; }
        public string? Id { get; set; }
        public bool? Multiple { get; set; }
        public IEnumerable<FilePickerType>? Types { get; set; }
    }
}
