/*
 * Database info: Name and a non-nullable Version long, 0 by default.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class IDBDatabaseInfo
    {
        public string? Name { get; set; }
        public long Version { get; set; }
    }
}
