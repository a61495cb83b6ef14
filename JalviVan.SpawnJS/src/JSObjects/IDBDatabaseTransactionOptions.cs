/*
 * Transaction options holding one optional Durability string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class IDBDatabaseTransactionOptions
    {
        public string? Durability { get; set; }
    }
}
