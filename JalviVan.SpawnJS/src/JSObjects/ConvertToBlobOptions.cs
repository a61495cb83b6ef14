/*
 * Blob conversion options: a type string and a float quality.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ConvertToBlobOptions
    {
        public string? Type { get; set; }
        public float? Quality { get; set; }
    }
}
