/*
 * Wraps a referenced file system handle and nests a permissions options class that holds a Mode
 * string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public class FileSystemHandle : SpawnJSObject
    {
        public FileSystemHandle(SpawnJSObjectReference _ref) : base(_ref)
        {
        }

        [JSPoco]
        public partial class FilePermissionsOptions
        {
            public string? Mode { get; set; }
        }
    }
}
