/*
 * Client matching options: an include-uncontrolled flag and a type string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ClientsMatchAllOptions
    {
        public bool? IncludeUncontrolled { get; set; }
        public string? Type { get; set; }
    }
}
