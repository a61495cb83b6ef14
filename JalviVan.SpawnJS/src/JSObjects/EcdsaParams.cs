namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>ECDSA sign/verify parameters: the hash ("SHA-256" …).</summary>
    public class EcdsaParams : CryptoSignParams
    {
        public EcdsaParams() => Name = "ECDSA";
        public string? Hash { get; set; }
    }
}
