/*
 * Encryption parameters. The AES-CBC and AES-GCM subclasses set Name in their constructors.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EncryptParams
    {
        public string? Name { get; set; }
    }
}
