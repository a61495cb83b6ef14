/*
 * Object store options: KeyPath typed as a Union of string and string[], plus a nullable
 * AutoIncrement flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class IDBObjectStoreCreateOptions
    {
        public Union<string, string[]>? KeyPath { get; set; }
        public bool? AutoIncrement { get; set; }
    }
}
