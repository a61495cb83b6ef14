/*
 * Sign parameters. EcdsaParams derives from it and sets Name to ECDSA.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CryptoSignParams
    {
        public string? Name { get; set; }
    }
}
