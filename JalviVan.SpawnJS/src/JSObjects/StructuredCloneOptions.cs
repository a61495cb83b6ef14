/*
 * Holds the clone option that lists objects to transfer, as any sequence of objects.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class StructuredCloneOptions
    {
        public IEnumerable<object>? Transfer { get; set; }
    }
}
