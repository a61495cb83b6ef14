using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.Cryptography.BrowserWASM
{
    // The keys BrowserWASMCrypto hands out. Each holds the browser's own key object; the key material
    // never leaves the browser unless exported.

    public class BrowserWASMAESCBCKey : PortableAESCBCKey
    {
        public CryptoKey Key { get; }
        public BrowserWASMAESCBCKey(CryptoKey key) => Key = key;
    }

    public class BrowserWASMAESGCMKey : PortableAESGCMKey
    {
        public CryptoKey Key { get; }
        public BrowserWASMAESGCMKey(CryptoKey key, int nonceSizeBytes, int tagSizeBytes) : base(nonceSizeBytes, tagSizeBytes) => Key = key;
    }

    public class BrowserWASMECDHKey : PortableECDHKey
    {
        public CryptoKeyPair Key { get; }
        public BrowserWASMECDHKey(CryptoKeyPair key) => Key = key;
        /// <summary>Read from the public half's algorithm, which every ECDH key here holds.</summary>
        public override string NamedCurve
        {
            get
            {
                using var publicKey = Key.PublicKey;
                return publicKey.Algorithm.NamedCurve;
            }
        }
    }

    public class BrowserWASMECDSAKey : PortableECDSAKey
    {
        public CryptoKeyPair Key { get; }
        public BrowserWASMECDSAKey(CryptoKeyPair key) => Key = key;
    }

    public class BrowserWASMEd25519Key : PortableEd25519Key
    {
        public CryptoKeyPair Key { get; }
        public BrowserWASMEd25519Key(CryptoKeyPair key) => Key = key;
    }
}
