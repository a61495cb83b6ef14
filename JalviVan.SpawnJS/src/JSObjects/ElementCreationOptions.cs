/*
 * Element creation options holding a single nullable Is string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ElementCreationOptions
    {
        public string? Is { get; set; }
    }
}
