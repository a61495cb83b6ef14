/*
 * Custom element definition options holding one Extends string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CustomElementOptions
    {
        public string? Extends { get; set; }
    }
}
