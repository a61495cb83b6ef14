/*
 * Exposes the browser's subtle crypto calls on the wrapped JS object. Each method passes its
 * arguments unchanged to JSRef.CallAsync along with the JS method name, and returns the result
 * typed as requested. Byte inputs take a Union of ArrayBuffer, TypedArray, DataView or byte[].
 * Results made of bytes come back as ArrayBuffer wrappers that a caller can then view or read.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// The browser's crypto.subtle. Every method returns the promise's result; a rejected promise
    /// throws. Algorithms are a name or one of the *Params dictionaries.
    /// </summary>
    public class SubtleCrypto : SpawnJSObject
    {
        /// <summary>
        /// Only hands the reference to SpawnJSObject; every call below goes through JSRef.
        /// </summary>
        public SubtleCrypto(SpawnJSObjectReference _ref) : base(_ref)
        {
        }

        /// <summary>T is CryptoKey for secret keys and CryptoKeyPair for asymmetric ones.</summary>
        public Task<T> GenerateKey<T>(object algorithm, bool extractable, string[] keyUsages)
            => JSRef.CallAsync<T>("generateKey", algorithm, extractable, keyUsages);

        /// <summary>
        /// The algorithm object carries the cipher settings, and the result holds the ciphertext
        /// bytes.
        /// </summary>
        public Task<ArrayBuffer> Encrypt(object algorithm, CryptoKey key, Union<ArrayBuffer, TypedArray, DataView, byte[]> data)
            => JSRef.CallAsync<ArrayBuffer>("encrypt", algorithm, key, data);

        public Task<ArrayBuffer> Decrypt(object algorithm, CryptoKey key, Union<ArrayBuffer, TypedArray, DataView, byte[]> data)
            => JSRef.CallAsync<ArrayBuffer>("decrypt", algorithm, key, data);

        /// <summary>
        /// This overload fixes T to CryptoKey by calling the generic ImportKey; call the generic
        /// one directly when the import produces a different type.
        /// </summary>
        public Task<CryptoKey> ImportKey(string format, Union<ArrayBuffer, TypedArray, DataView, byte[]> keyData, object algorithm, bool extractable, string[] keyUsages)
            => ImportKey<CryptoKey>(format, keyData, algorithm, extractable, keyUsages);

        public Task<T> ImportKey<T>(string format, Union<ArrayBuffer, TypedArray, DataView, byte[]> keyData, object algorithm, bool extractable, string[] keyUsages)
            => JSRef.CallAsync<T>("importKey", format, keyData, algorithm, extractable, keyUsages);

        /// <summary>
        /// The three export methods differ only in the format string passed first: "raw", "spki" or
        /// "pkcs8". Exporting in another format needs another method or a direct call.
        /// </summary>
        public Task<ArrayBuffer> ExportKeyRaw(CryptoKey key) => JSRef.CallAsync<ArrayBuffer>("exportKey", "raw", key);

        public Task<ArrayBuffer> ExportKeySpki(CryptoKey key) => JSRef.CallAsync<ArrayBuffer>("exportKey", "spki", key);

        public Task<ArrayBuffer> ExportKeyPkcs8(CryptoKey key) => JSRef.CallAsync<ArrayBuffer>("exportKey", "pkcs8", key);

        /// <summary>
        /// derivedKeyType is passed as an object, like algorithm, and describes the key to produce
        /// from baseKey.
        /// </summary>
        public Task<CryptoKey> DeriveKey(object algorithm, CryptoKey baseKey, object derivedKeyType, bool extractable, string[] keyUsages)
            => JSRef.CallAsync<CryptoKey>("deriveKey", algorithm, baseKey, derivedKeyType, extractable, keyUsages);

        /// <summary>length is in bits.</summary>
        public Task<ArrayBuffer> DeriveBits(object algorithm, CryptoKey baseKey, int length)
            => JSRef.CallAsync<ArrayBuffer>("deriveBits", algorithm, baseKey, length);

        /// <summary>
        /// Returns the signature bytes; pass these same bytes to Verify as its signature argument.
        /// </summary>
        public Task<ArrayBuffer> Sign(object algorithm, CryptoKey key, Union<ArrayBuffer, TypedArray, DataView, byte[]> data)
            => JSRef.CallAsync<ArrayBuffer>("sign", algorithm, key, data);

        /// <summary>
        /// Resolves to a bool that is true when the signature matches the data; note that the
        /// signature argument comes before the data argument.
        /// </summary>
        public Task<bool> Verify(object algorithm, CryptoKey key, Union<ArrayBuffer, TypedArray, DataView, byte[]> signature, Union<ArrayBuffer, TypedArray, DataView, byte[]> data)
            => JSRef.CallAsync<bool>("verify", algorithm, key, signature, data);

        /// <summary>
        /// Takes no key, so the algorithm alone selects the hash, and the result is the digest
        /// bytes.
        /// </summary>
        public Task<ArrayBuffer> Digest(object algorithm, Union<ArrayBuffer, TypedArray, DataView, byte[]> data)
            => JSRef.CallAsync<ArrayBuffer>("digest", algorithm, data);
    }
}
