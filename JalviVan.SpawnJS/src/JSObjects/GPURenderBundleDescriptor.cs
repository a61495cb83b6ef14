/*
 * Render bundle descriptor holding only an optional Label.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPURenderBundleDescriptor
    {
        public string? Label { get; set; }
    }
}
