/*
 * Entry lookup options: nullable Create and Exclusive flags.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class FileSystemGetEntryOptions
    {
        public bool? Create { get; set; }
        public bool? Exclusive { get; set; }
    }
}
