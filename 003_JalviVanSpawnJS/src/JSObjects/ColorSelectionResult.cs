namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ColorSelectionResult
    {
        public string? SRGBHex { get; set; }
    }
}
