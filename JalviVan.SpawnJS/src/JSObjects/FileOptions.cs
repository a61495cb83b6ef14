/*
 * File options: a type, a long LastModified and endings, all nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class FileOptions
    {
        public string? Type { get; set; }
        public long? LastModified { get; set; }
        public string? Endings { get; set; }
    }
}
