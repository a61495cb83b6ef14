/*
 * Declares the operations a crypto provider must supply: AES-CBC, AES-GCM, ECDH, ECDSA and Ed25519
 * work, plus random bytes and digests. Every operation is asynchronous except the random-byte
 * helpers. Each algorithm family has its own abstract key type. A caller generates or imports a
 * key, passes it to encrypt, sign, verify or derive, and can export it as raw, SPKI or PKCS#8
 * bytes. NamedCurveBitLength is the only concrete member, and it helps pick ECDH output lengths.
 */
namespace JalviVan.SpawnJS.Cryptography
{
    /// <summary>
    /// The crypto operations a provider offers, each on the provider's own key classes. Key sizes,
    /// curve names and hash names follow Web Crypto ("P-256", "SHA-512" ...).
    /// </summary>
    public abstract class PortableCrypto
    {
        /// <summary>
        /// Returns the bit length of the named curve's field. With roundUpToBytes the length is that of
        /// the whole bytes holding it, which is what ECDH produces at most (P-521 gives 528).
        /// </summary>
        public static int NamedCurveBitLength(string namedCurve, bool roundUpToBytes)
        {
            // The match is exact, so any other spelling or casing, such as "p-256", throws
            // NotSupportedException.
            var bits = namedCurve switch
            {
                "P-256" => 256,
                "P-384" => 384,
                "P-521" => 521,
                _ => throw new NotSupportedException($"Unknown named curve {namedCurve}"),
            };
            // Integer division rounds up to whole bytes: 521 + 7 = 528, 528 / 8 = 66 bytes, and 66
            // * 8 = 528. 256 and 384 are already whole bytes and come back unchanged.
            return roundUpToBytes ? (bits + 7) / 8 * 8 : bits;
        }

        public abstract Task<PortableAESCBCKey> GenerateAESCBCKey(int keySize, bool extractable = true);
        /// <summary>
        /// The two Encrypt overloads differ in their prependIV default: false here, where the
        /// caller supplies iv, and true in the overload that takes none.
        /// </summary>
        public abstract Task<byte[]> Encrypt(PortableAESCBCKey key, byte[] plainBytes, byte[] iv, bool prependIV = false, AESCBCPadding padding = AESCBCPadding.PKCS7);
        public abstract Task<byte[]> Encrypt(PortableAESCBCKey key, byte[] plainBytes, bool prependIV = true, AESCBCPadding padding = AESCBCPadding.PKCS7);
        /// <summary>
        /// The padding passed here has to match the padding used to encrypt. With None, the data
        /// must already be whole 16-byte blocks.
        /// </summary>
        public abstract Task<byte[]> Decrypt(PortableAESCBCKey key, byte[] encryptedData, byte[] iv, AESCBCPadding padding = AESCBCPadding.PKCS7);
        public abstract Task<byte[]> Decrypt(PortableAESCBCKey key, byte[] encryptedData, AESCBCPadding padding = AESCBCPadding.PKCS7);
        public abstract Task<PortableAESCBCKey> ImportAESCBCKey(byte[] rawKey, bool extractable = true);
        public abstract Task<byte[]> ExportAESCBCKey(PortableAESCBCKey key);

        /// <summary>
        /// The key is built from secret using the given iteration count and hash. Defaults are
        /// 25000 iterations, SHA-256, a 32-byte key, a 16-byte tag and a 12-byte nonce. The next
        /// overload also takes an explicit salt.
        /// </summary>
        public abstract Task<PortableAESGCMKey> GenerateAESGCMKey(byte[] secret, int iterations = 25000, string hashName = "SHA-256", int keySizeBytes = 32, int tagSizeBytes = 16, int nonceSizeBytes = 12, bool extractable = true);
        public abstract Task<PortableAESGCMKey> GenerateAESGCMKey(byte[] secret, byte[] salt, int iterations = 25000, string hashName = "SHA-256", int keySizeBytes = 32, int tagSizeBytes = 16, int nonceSizeBytes = 12, bool extractable = true);
        /// <summary>
        /// Unlike the CBC methods, these take no IV or nonce argument. Per-message sizes come from
        /// the key's NonceSizeBytes and TagSizeBytes.
        /// </summary>
        public abstract Task<byte[]> Encrypt(PortableAESGCMKey key, byte[] plainBytes);
        public abstract Task<byte[]> Decrypt(PortableAESGCMKey key, byte[] encryptedData);

        /// <summary>
        /// Curve names default to "P-521" throughout ECDH and ECDSA and must be one of the names
        /// NamedCurveBitLength accepts.
        /// </summary>
        public abstract Task<PortableECDHKey> GenerateECDHKey(string namedCurve = "P-521", bool extractable = true);
        public abstract Task<byte[]> ExportPublicKeySpki(PortableECDHKey key);
        public abstract Task<byte[]> ExportPrivateKeyPkcs8(PortableECDHKey key);
        /// <summary>
        /// This overload imports only a public key, which is what the otherPartyKey of DeriveBits
        /// needs. The next overload adds the private part needed for the local party.
        /// </summary>
        public abstract Task<PortableECDHKey> ImportECDHKey(byte[] publicKeySpki, string namedCurve = "P-521", bool extractable = true);
        public abstract Task<PortableECDHKey> ImportECDHKey(byte[] publicKeySpki, byte[] privateKeyPkcs8, string namedCurve = "P-521", bool extractable = true);
        /// <summary>
        /// For a P-521 key, NamedCurveBitLength(key.NamedCurve, true) gives 528, the largest
        /// bitLength worth asking for.
        /// </summary>
        public abstract Task<byte[]> DeriveBits(PortableECDHKey localPartyKey, PortableECDHKey otherPartyKey, int bitLength);
        public abstract Task<byte[]> DeriveBits(PortableECDHKey localPartyKey, PortableECDHKey otherPartyKey);

        public abstract Task<PortableECDSAKey> GenerateECDSAKey(string namedCurve = "P-521", bool extractable = true);
        public abstract Task<byte[]> ExportPublicKeySpki(PortableECDSAKey key);
        public abstract Task<byte[]> ExportPrivateKeyPkcs8(PortableECDSAKey key);
        public abstract Task<PortableECDSAKey> ImportECDSAKey(byte[] publicKeySpkiData, string namedCurve = "P-521", bool extractable = true);
        public abstract Task<PortableECDSAKey> ImportECDSAKey(byte[] publicKeySpkiData, byte[] privateKeyPkcs8Data, string namedCurve = "P-521", bool extractable = true);
        /// <summary>
        /// Verify has to use the same hashName that Sign used. Both default to "SHA-512".
        /// </summary>
        public abstract Task<bool> Verify(PortableECDSAKey key, byte[] data, byte[] signature, string hashName = "SHA-512");
        public abstract Task<byte[]> Sign(PortableECDSAKey key, byte[] data, string hashName = "SHA-512");

        /// <summary>
        /// Ed25519 has a fixed curve and hash, so these methods take neither a curve name nor a
        /// hash name.
        /// </summary>
        public abstract Task<PortableEd25519Key> GenerateEd25519Key(bool extractable = true);
        public abstract Task<byte[]> ExportPublicKeySpki(PortableEd25519Key key);
        public abstract Task<byte[]> ExportPrivateKeyPkcs8(PortableEd25519Key key);
        public abstract Task<PortableEd25519Key> ImportEd25519Key(byte[] publicKeySpkiData, bool extractable = true);
        public abstract Task<PortableEd25519Key> ImportEd25519Key(byte[] publicKeySpkiData, byte[] privateKeyPkcs8Data, bool extractable = true);
        public abstract Task<byte[]> Sign(PortableEd25519Key key, byte[] data);
        public abstract Task<bool> Verify(PortableEd25519Key key, byte[] data, byte[] signature);

        /// <summary>
        /// The random helpers are synchronous. The Span overload can fill part of a buffer or stack
        /// memory.
        /// </summary>
        public abstract byte[] RandomBytes(int length);
        public abstract void RandomBytesFill(byte[] data);
        public abstract void RandomBytesFill(Span<byte> data);
        public abstract Task<byte[]> Digest(string hashName, byte[] data);
    }
}
