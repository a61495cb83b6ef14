namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>ECDH derive parameters: the other party's public key.</summary>
    public class EcdhKeyDeriveParams : KeyDeriveParams
    {
        public EcdhKeyDeriveParams() => Name = "ECDH";
        public CryptoKey? Public { get; set; }
    }
}
