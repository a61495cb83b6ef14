/*
 * Key import parameters. EcKeyImportParams derives from it and adds NamedCurve.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CryptoImportParams
    {
        public string? Name { get; set; }
    }
}
