/*
 * Blob construction options: nullable Type and Endings strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class BlobOptions
    {
        public string? Type { get; set; }
        public string? Endings { get; set; }
    }
}
