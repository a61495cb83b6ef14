/*
 * Writable creation options with a nullable KeepExistingData flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class FileSystemCreateWritableOptions
    {
        public bool? KeepExistingData { get; set; }
    }
}
