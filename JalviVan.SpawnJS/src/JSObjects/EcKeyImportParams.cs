namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>Import parameters of an EC key (ECDH or ECDSA): the curve it must be on.</summary>
    public class EcKeyImportParams : CryptoImportParams
    {
        public string? NamedCurve { get; set; }
    }
}
