/*
 * Index creation options with nullable Unique and MultiEntry flags.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class IDBObjectStoreCreateIndexOptions
    {
        public bool? Unique { get; set; }
        public bool? MultiEntry { get; set; }
    }
}
