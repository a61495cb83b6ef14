namespace JalviVan.SpawnJS.Cryptography
{
    /// <summary>
    /// Padding of AES-CBC data: PKCS7, or none for input that is already whole 16-byte blocks.
    /// </summary>
    public enum AESCBCPadding
    {
        None,
        PKCS7,
    }

    /// <summary>
    /// The key classes a PortableCrypto provider hands out. Each provider derives its own, holding its
    /// own key material, and accepts only those.
    /// </summary>
    public abstract class PortableAESCBCKey
    {
    }

    public abstract class PortableAESGCMKey
    {
        /// <summary>The nonce length Encrypt makes for each message.</summary>
        public int NonceSizeBytes { get; }
        /// <summary>The authentication tag length Encrypt appends.</summary>
        public int TagSizeBytes { get; }

        protected PortableAESGCMKey(int nonceSizeBytes, int tagSizeBytes)
        {
            NonceSizeBytes = nonceSizeBytes;
            TagSizeBytes = tagSizeBytes;
        }
    }

    public abstract class PortableECDHKey
    {
        /// <summary>The Web Crypto name of the key's curve ("P-256", "P-384" or "P-521").</summary>
        public abstract string NamedCurve { get; }
    }

    public abstract class PortableECDSAKey
    {
    }

    public abstract class PortableEd25519Key
    {
    }
}
