/*
 * Barcode detector options: an optional list of format name strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class BarcodeDetectorOptions
    {
        public List<string>? Formats { get; set; }
    }
}
