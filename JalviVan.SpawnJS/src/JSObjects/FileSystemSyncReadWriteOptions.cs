/*
 * Options object with one optional At position, a nullable long.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class FileSystemSyncReadWriteOptions
    {
        public long? At { get; set; }
    }
}
