/*
 * Names a hash algorithm for the RSA key generation parameters.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RsaHash
    {
        public string? Name { get; set; }
    }
}
