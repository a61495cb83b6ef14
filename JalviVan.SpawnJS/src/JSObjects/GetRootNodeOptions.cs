/*
 * Root node lookup options holding one nullable Composed flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GetRootNodeOptions
    {
        public bool? Composed { get; set; }
    }
}
