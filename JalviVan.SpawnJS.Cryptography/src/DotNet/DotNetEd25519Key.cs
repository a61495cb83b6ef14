namespace JalviVan.SpawnJS.Cryptography.DotNet
{
    /// <summary>
    /// An Ed25519 key held in managed memory for Ed25519Managed. A key imported from a public key
    /// alone has no Seed and can only verify.
    /// </summary>
    public class DotNetEd25519Key : PortableEd25519Key
    {
        public byte[]? Seed { get; }
        public byte[] PublicKeyBytes { get; }

        public DotNetEd25519Key(byte[] seed, byte[] publicKeyBytes)
        {
            Seed = seed;
            PublicKeyBytes = publicKeyBytes;
        }

        public DotNetEd25519Key(byte[] publicKeyBytes)
        {
            PublicKeyBytes = publicKeyBytes;
        }
    }
}
