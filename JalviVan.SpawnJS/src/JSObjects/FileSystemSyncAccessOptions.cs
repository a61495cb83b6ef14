/*
 * Options object carrying one optional Mode string, null when unset.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class FileSystemSyncAccessOptions
    {
        public string? Mode { get; set; }
    }
}
