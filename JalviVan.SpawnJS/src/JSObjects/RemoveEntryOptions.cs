/*
 * Holds the option for removing an entry, which is only the Recursive flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RemoveEntryOptions
    {
        public bool? Recursive { get; set; }
    }
}
