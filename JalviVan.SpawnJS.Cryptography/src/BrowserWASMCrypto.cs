/*
 * Implements the portable cryptography operations on the browser's Web Crypto SubtleCrypto object,
 * reached through the SpawnJS runtime from .NET code running in WebAssembly. Methods that take a
 * key first check that it is a wrapper type they can handle and otherwise throw
 * NotImplementedException; they then unwrap the JS CryptoKey or CryptoKeyPair, call SubtleCrypto,
 * and turn results into byte[] with ReadBytes, disposing JS wrappers through using. The byte[]
 * overloads wrap their inputs in Uint8Array and delegate to Uint8Array overloads that do the work.
 * Ed25519 is tried through SubtleCrypto first and falls back to a managed implementation, with the
 * outcome cached in a static flag.
 */
using JalviVan.SpawnJS.Cryptography.BrowserWASM;
using JalviVan.SpawnJS.Cryptography.DotNet;
using JalviVan.SpawnJS.JSObjects;
using System.Buffers.Binary;
using System.Runtime.Versioning;
using System.Security.Cryptography;

namespace JalviVan.SpawnJS.Cryptography
{
    /// <summary>
    /// Every SubtleCrypto call goes through the lazily resolved SubtleCrypto property, so an
    /// instance can be built before crypto.subtle is reachable.
    /// </summary>
    public class BrowserWASMCrypto : PortableCrypto
    {
        /// <summary>
        /// Runtime used only by the lazy factory below to look up crypto.subtle.
        /// </summary>
        SpawnJSRuntime JS { get; set; }

        // Must be deferred because when Blazor WASM is loaded in an iframe the SubtleCrypto member crypto.subtle
        // will not be available because the iframe needed to grant access to window.crypto.subtle
        Lazy<SubtleCrypto> _SubtleCrypto;
        /// <summary>
        /// The first read runs the factory, so the JS lookup happens at the first crypto call
        /// rather than in the constructor; with Lazy's default thread-safety mode, an exception
        /// from that lookup is cached and rethrown on later reads.
        /// </summary>
        SubtleCrypto SubtleCrypto => _SubtleCrypto.Value;

        /// <summary>
        /// Shared by all instances: null means Ed25519 has not been tried yet, true means a
        /// SubtleCrypto Ed25519 call succeeded, and false sends every later Ed25519 generate or
        /// import straight to the managed fallback. Any exception in a try block sets it to false,
        /// whatever its cause.
        /// </summary>
        static bool? _ed25519Supported;

        /// <summary>
        /// The platform attribute makes the analyzer warn callers that construct this class outside
        /// a browser build.
        /// </summary>
        [SupportedOSPlatform("browser")]
        public BrowserWASMCrypto(SpawnJSRuntime js)
        {
            JS = js;
            // Only captures the lookup; nothing touches crypto.subtle until SubtleCrypto is first
            // read.
            _SubtleCrypto = new(() => JS.Get<SubtleCrypto>("crypto.subtle"));
        }

        /// <summary>
        /// keySize is passed in bits as AesKeyGenParams.Length, for example 256 for AES-256.
        /// </summary>
        public override async Task<PortableAESCBCKey> GenerateAESCBCKey(int keySize, bool extractable = true)
        {
            // The generated key may only encrypt and decrypt; other uses of it are rejected by
            // SubtleCrypto.
            var keyUsages = new[] { "encrypt", "decrypt" };
            var key = await SubtleCrypto.GenerateKey<CryptoKey>(new AesKeyGenParams
            {
                Name = "AES-CBC",
                Length = keySize
            }, extractable, keyUsages);
            return new BrowserWASM.BrowserWASMAESCBCKey(key);
        }
        /// <summary>
        /// Core AES-CBC encryption. The caller owns the returned Uint8Array and must dispose it.
        /// When prependIV is true, the output is iv followed by ciphertext, which is the layout the
        /// Decrypt overloads without an iv parameter expect.
        /// </summary>
        public async Task<Uint8Array> Encrypt(PortableAESCBCKey key, Uint8Array plainBytes, Uint8Array iv, bool prependIV = false, AESCBCPadding padding = AESCBCPadding.PKCS7)
        {
            if (key is not BrowserWASM.BrowserWASMAESCBCKey wasmKey) throw new NotImplementedException();
            // SubtleCrypto always adds PKCS7 padding. With no padding, the input must fill whole
            // blocks so that the padding it adds is exactly one extra block, which is cut off
            // below.
            if (padding == AESCBCPadding.None && plainBytes.Length % 16 != 0)
            {
                throw new Exception($"{plainBytes} length must be a multiple of 16 when using no padding.");
            }
            // The params carry only the iv; its length is checked by SubtleCrypto, not here.
            using var encrypted = await SubtleCrypto.Encrypt(new AesCbcParams { Iv = iv }, wasmKey.Key, plainBytes);
            Uint8Array result;
            var encryptedUint8Array = new Uint8Array(encrypted);
            if (padding == AESCBCPadding.None)
            {
                // Drops the trailing block that SubtleCrypto produced from its own padding. The
                // earlier CBC blocks do not depend on that block. Example: 32 plaintext bytes give
                // 48 encrypted bytes, and the first 32 are kept.
                var tmp = encryptedUint8Array.SubArray(0, encrypted.ByteLength - 16);
                encryptedUint8Array.Dispose();
                encryptedUint8Array = tmp;
            }
            if (prependIV)
            {
                // Example: a 16-byte iv and 32 ciphertext bytes give a 48-byte result, with the iv
                // at offsets 0 to 15 and the ciphertext from offset 16.
                result = new Uint8Array(encryptedUint8Array.Length + iv.Length);
                result.Set(iv, 0);
                result.Set(encryptedUint8Array, iv.Length);
                // The unprefixed array is no longer needed once it has been copied into result.
                encryptedUint8Array.Dispose();
            }
            else
            {
                // Without an iv prefix, the encrypted array itself becomes the result and is not
                // disposed here.
                result = encryptedUint8Array;
            }
            return result;
        }
        /// <summary>
        /// Wraps both byte arrays for the Uint8Array overload, then reads the result back into a
        /// byte[]. The using declarations dispose all three JS arrays when the method returns.
        /// </summary>
        public override async Task<byte[]> Encrypt(PortableAESCBCKey key, byte[] plainBytes, byte[] iv, bool prependIV = false, AESCBCPadding padding = AESCBCPadding.PKCS7)
        {
            using var ivUint8Array = new Uint8Array(iv);
            using var dataUint8Array = new Uint8Array(plainBytes);
            using var encryptedResult = await Encrypt(key, dataUint8Array, ivUint8Array, prependIV, padding);
            return encryptedResult.ReadBytes();
        }
        /// <summary>
        /// Encrypts plainBytes and returns just the encrypted data. The iv will come from RandomBytes(16) and removed from the encrypted output and used to dencrypt during decryption.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="plainBytes"></param>
        /// <param name="prependIV"></param>
        /// <param name="padding"></param>
        /// <returns></returns>
        public override Task<byte[]> Encrypt(PortableAESCBCKey key, byte[] plainBytes, bool prependIV = true, AESCBCPadding padding = AESCBCPadding.PKCS7)
        {
            // prependIV defaults to true here, so the random iv travels with the ciphertext; a
            // caller who passes false must keep the iv separately to decrypt.
            if (key is not BrowserWASM.BrowserWASMAESCBCKey wasmKey) throw new NotImplementedException();
            // A fresh 16-byte iv, one AES block, for each call.
            var iv = RandomBytes(16);
            return Encrypt(key, plainBytes, iv, prependIV, padding);
        }
        /// <summary>
        /// Encrypts plainBytes and returns just the encrypted data. The iv will come from RandomBytes(16) and removed from the encrypted output and used to dencrypt during decryption.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="plainBytes"></param>
        /// <param name="prependIV"></param>
        /// <param name="padding"></param>
        /// <returns></returns>
        public async Task<Uint8Array> Encrypt(PortableAESCBCKey key, Uint8Array plainBytes, bool prependIV = true, AESCBCPadding padding = AESCBCPadding.PKCS7)
        {
            if (key is not BrowserWASM.BrowserWASMAESCBCKey wasmKey) throw new NotImplementedException();
            // Same flow as the byte[] overload, but the result stays a Uint8Array for JS-side
            // callers.
            var iv = RandomBytes(16);
            // The iv wrapper is disposed after the awaited call finishes; by then it has already
            // been copied into the result if prependIV was set.
            using var ivUint8Array = new Uint8Array(iv);
            return await Encrypt(key, plainBytes, ivUint8Array, prependIV, padding);
        }

        /// <summary>
        /// byte[] front end for the Uint8Array Decrypt; the iv is given separately, so
        /// encryptedData must not carry an iv prefix.
        /// </summary>
        public override async Task<byte[]> Decrypt(PortableAESCBCKey key, byte[] encryptedData, byte[] iv, AESCBCPadding padding = AESCBCPadding.PKCS7)
        {
            using var ivUint8Array = new Uint8Array(iv);
            using var encryptedDataUint8Array = new Uint8Array(encryptedData);
            using var decryptedData = await Decrypt(key, encryptedDataUint8Array, ivUint8Array, padding);
            return decryptedData.ReadBytes();
        }
        /// <summary>
        /// Core AES-CBC decryption. The caller owns the returned Uint8Array.
        /// </summary>
        public async Task<Uint8Array> Decrypt(PortableAESCBCKey key, Uint8Array encryptedData, Uint8Array iv, AESCBCPadding padding = AESCBCPadding.PKCS7)
        {
            if (key is not BrowserWASM.BrowserWASMAESCBCKey wasmKey) throw new NotImplementedException();
            if (padding == AESCBCPadding.None)
            {
                // SubtleCrypto only supports PKCS7 padding for AES-CBC
                // a block that decrypts to a full PKCS7 padding block is appended to the encrypted data
                // so decryption succeeds and the padding block is removed from the result
                var lastBlockLength = encryptedData.ByteLength;
                // lastBlockLength holds the whole ciphertext length, and each whole block count
                // passes this check.
                if (lastBlockLength % 16 != 0) throw new Exception($"{encryptedData} length must be a multiple of 16 when using no padding.");
                // One extra block after the ciphertext holds the synthetic block built below.
                using var dataToDecrypt = new Uint8Array(16 + lastBlockLength);
                dataToDecrypt.Set(encryptedData, 0);
                using var zeroIV = new Uint8Array(16);
                zeroIV.FillVoid(16);
                using var lastBlock = encryptedData.Slice(-16);
                // Encrypts the 16 bytes prepared in zeroIV with the last real ciphertext block as
                // the iv and no padding. In CBC decryption, the appended block is chained with
                // that same last block, so it decrypts back to exactly those 16 bytes.
                using var decryptedLastBlockData = await Encrypt(key, zeroIV, lastBlock, false, AESCBCPadding.None);
                // Writes the synthetic block at the offset just past the real ciphertext.
                dataToDecrypt.Set(decryptedLastBlockData, lastBlockLength);
                // The real iv is still used, so every original block decrypts normally, and
                // SubtleCrypto strips the appended padding block, leaving only the original
                // plaintext.
                using var encryptedWrongIVResult = await SubtleCrypto.Decrypt(new AesCbcParams { Iv = iv }, wasmKey.Key, dataToDecrypt);
                return new Uint8Array(encryptedWrongIVResult);
            }
            // PKCS7 path: SubtleCrypto checks and removes the padding, and a wrong key or corrupt
            // data makes it throw.
            using var encryptedRaw = await SubtleCrypto.Decrypt(new AesCbcParams { Iv = iv }, wasmKey.Key, encryptedData);
            return new Uint8Array(encryptedRaw);
        }

        /// <summary>
        /// Expects the layout that Encrypt writes with prependIV, an iv followed by ciphertext.
        /// </summary>
        public override async Task<byte[]> Decrypt(PortableAESCBCKey key, byte[] encryptedData, AESCBCPadding padding = AESCBCPadding.PKCS7)
        {
            using var encryptedDataUint8Array = new Uint8Array(encryptedData);
            using var decryptedData = await Decrypt(key, encryptedDataUint8Array, padding);
            return decryptedData.ReadBytes();
        }
        /// <summary>
        /// Splits off the first 16 bytes as the iv and passes the remainder as ciphertext. Example:
        /// 48 input bytes give a 16-byte iv and 32 ciphertext bytes.
        /// </summary>
        public async Task<Uint8Array> Decrypt(PortableAESCBCKey key, Uint8Array encryptedData, AESCBCPadding padding = AESCBCPadding.PKCS7)
        {
            using (var iv = encryptedData.Slice(0, 16))
            using (var encrypted = encryptedData.Slice(16))
            {
                return await Decrypt(key, encrypted, iv, padding);
            }
        }

        /// <summary>
        /// A raw key's length sets the AES size in Web Crypto: 16, 24 or 32 bytes for AES-128, 192
        /// or 256.
        /// </summary>
        public override async Task<PortableAESCBCKey> ImportAESCBCKey(byte[] rawKey, bool extractable = true)
        {
            var key = await SubtleCrypto.ImportKey("raw", rawKey, "AES-CBC", extractable, ["encrypt", "decrypt"]);
            return new BrowserWASM.BrowserWASMAESCBCKey(key);
        }

        public override async Task<byte[]> ExportAESCBCKey(PortableAESCBCKey key)
        {
            if (key is not BrowserWASM.BrowserWASMAESCBCKey wasmKey) throw new NotImplementedException();
            // SubtleCrypto refuses to export a key that was created or imported with extractable
            // set to false.
            using var raw = await SubtleCrypto.ExportKeyRaw(wasmKey.Key);
            return raw.ReadBytes();
        }
        /// <summary>
        /// Generates an encryption key from the input secret. The secret must be at least keySizeBytes * 2 bytes.
        /// </summary>
        /// <param name="secret"></param>
        /// <param name="iterations"></param>
        /// <param name="hashName"></param>
        /// <param name="keySizeBytes"></param>
        /// <param name="tagSizeBytes"></param>
        /// <param name="nonceSizeBytes"></param>
        /// <param name="extractable"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        public override Task<PortableAESGCMKey> GenerateAESGCMKey(byte[] secret, int iterations = 25000, string hashName = "SHA-256", int keySizeBytes = 32, int tagSizeBytes = 16, int nonceSizeBytes = 12, bool extractable = true)
        {
            // Both the key material and the salt are cut from secret, so it needs at least twice
            // the key size.
            if (secret.Length < keySizeBytes * 2)
            {
                throw new Exception("secret.Length must be at least keySizeBytes * 2");
            }
            // Salt is the last keySizeBytes bytes and the key material is the first keySizeBytes
            // bytes. Example: a 64-byte secret with keySizeBytes 32 uses bytes 0 to 31 as key
            // material and 32 to 63 as salt; an 80-byte secret leaves bytes 32 to 47 unused.
            var salt = secret[^keySizeBytes..];
            secret = secret[..keySizeBytes];
            return GenerateAESGCMKey(secret, salt, iterations, hashName, keySizeBytes, tagSizeBytes, nonceSizeBytes, extractable);
        }

        /// <summary>
        /// Derives an AES-GCM key from secret and salt with PBKDF2. The same inputs, iterations and
        /// hashName always give the same key.
        /// </summary>
        public override async Task<PortableAESGCMKey> GenerateAESGCMKey(byte[] secret, byte[] salt, int iterations = 25000, string hashName = "SHA-256", int keySizeBytes = 32, int tagSizeBytes = 16, int nonceSizeBytes = 12, bool extractable = true)
        {
            var keyUsages = new[] { "encrypt", "decrypt" };
            // The PBKDF2 base key is non-extractable, is usable only for deriveKey, and is
            // disposed once derivation completes.
            using var pbkKey = await SubtleCrypto.ImportKey("raw", secret, "PBKDF2", false, ["deriveKey"]);

            // Length is in bits, so keySizeBytes 32 gives a 256-bit AES-GCM key.
            var key = await SubtleCrypto.DeriveKey(new Pbkdf2Params(salt) { Hash = hashName, Iterations = iterations }, pbkKey, new AesKeyGenParams { Name = "AES-GCM", Length = keySizeBytes * 8 }, extractable, keyUsages);
            // The nonce and tag sizes are stored on the key for Encrypt; Decrypt instead reads
            // them from the data.
            return new BrowserWASM.BrowserWASMAESGCMKey(key, nonceSizeBytes, tagSizeBytes);
        }

        public override async Task<byte[]> Encrypt(PortableAESGCMKey key, byte[] plainBytes)
        {
            if (key is not BrowserWASM.BrowserWASMAESGCMKey wasmKey) throw new NotImplementedException();
            var tagSize = key.TagSizeBytes;
            var nonceSize = key.NonceSizeBytes;
            var dataLength = plainBytes.Length;
            // Output layout: 4-byte nonce length, nonce, 4-byte tag length, then ciphertext with
            // the tag appended by Web Crypto. Example: nonce 12, tag 16, 100 plaintext bytes give
            // 4 + 4 + 12 + 100 + 16 = 136 bytes.
            var encryptedDataLength = 4 + 4 + nonceSize + dataLength + tagSize;
            // A fresh random nonce for every message.
            var nonce = RandomBytes(nonceSize);
            // TagLength is in bits, so 16 bytes becomes 128.
            using var encryptedDataRaw = await SubtleCrypto.Encrypt(new AesGcmParams { Iv = nonce, TagLength = tagSize * 8 }, wasmKey.Key, plainBytes);
            var encrypted = encryptedDataRaw.ReadBytes();
            var encryptedData = new byte[encryptedDataLength];
            BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(encryptedData, 0, 4), nonceSize); // Iv length
            nonce.CopyTo(encryptedData, 4);
            // With a 12-byte nonce, the tag length goes at offsets 16 to 19 and the ciphertext
            // starts at offset 20.
            BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(encryptedData, 4 + nonceSize, 4), tagSize); // tag length
            encrypted.CopyTo(encryptedData, 8 + nonceSize);
            return encryptedData;
        }

        /// <summary>
        /// Parses the layout that the GCM Encrypt writes; the nonce and tag sizes come from the
        /// data, not from the key.
        /// </summary>
        public override async Task<byte[]> Decrypt(PortableAESGCMKey key, byte[] encryptedData)
        {
            if (key is not BrowserWASM.BrowserWASMAESGCMKey wasmKey) throw new NotImplementedException();
            // ReadInt32LittleEndian reads only the first four bytes of the array.
            int nonceSize = BinaryPrimitives.ReadInt32LittleEndian(encryptedData);
            byte[] nonce = new byte[nonceSize];
            Buffer.BlockCopy(encryptedData, 4, nonce, 0, nonceSize);
            int tagSize = BinaryPrimitives.ReadInt32LittleEndian(encryptedData[(4 + nonceSize)..(8 + nonceSize)]);
            // The payload keeps the tag at its end, as SubtleCrypto expects for AES-GCM
            // decryption.
            int encryptedPayloadLength = encryptedData.Length - (8 + nonceSize);
            byte[] encryptedPayload = new byte[encryptedPayloadLength];
            Buffer.BlockCopy(encryptedData, 8 + nonceSize, encryptedPayload, 0, encryptedPayloadLength);
            // Fails if the key, nonce or tag does not match, because GCM authenticates the data.
            using var decryptedDataRaw = await SubtleCrypto.Decrypt(new AesGcmParams { Iv = nonce, TagLength = tagSize * 8 }, wasmKey.Key, encryptedPayload);
            return decryptedDataRaw.ReadBytes();
        }
        /// <summary>
        /// Generates an ECDH private key. The key must use a named curve.
        /// </summary>
        /// <param name="namedCurve"></param>
        /// <param name="extractable"></param>
        /// <returns></returns>
        public override async Task<PortableECDHKey> GenerateECDHKey(string namedCurve = "P-521", bool extractable = true)
        {
            // ECDH keys are only used to derive shared secrets, never to encrypt or sign directly.
            var keyUsages = new[] { "deriveBits", "deriveKey", };
            var key = await SubtleCrypto.GenerateKey<CryptoKeyPair>(new EcKeyGenParams
            {
                Name = "ECDH",
                NamedCurve = namedCurve,
            }, extractable, keyUsages);
            return new BrowserWASM.BrowserWASMECDHKey(key);
        }
        public override async Task<byte[]> ExportPublicKeySpki(PortableECDHKey key)
        {
            if (key is not BrowserWASM.BrowserWASMECDHKey k) throw new NotImplementedException();
            // The public key wrapper is disposed when the method returns.
            using var publicKey = k.Key.PublicKey;
            using var exportedKey = await SubtleCrypto.ExportKeySpki(key: publicKey);
            return exportedKey.ReadBytes();
        }
        public override async Task<byte[]> ExportPrivateKeyPkcs8(PortableECDHKey key)
        {
            if (key is not BrowserWASM.BrowserWASMECDHKey k) throw new NotImplementedException();
            using var privateKey = k.Key.PrivateKey;
            // Requires a key pair that holds a private key.
            using var exportedKey = await SubtleCrypto.ExportKeyPkcs8(key: privateKey);
            return exportedKey.ReadBytes();
        }
        public override async Task<PortableECDHKey> ImportECDHKey(byte[] publicKeySpki, string namedCurve = "P-521", bool extractable = true)
        {
            // A peer's public ECDH key is imported with no usages; it only serves as the public
            // value in DeriveBits.
            var keyUsages = Array.Empty<string>();
            var key = await SubtleCrypto.ImportKey<CryptoKey>("spki", publicKeySpki, new EcKeyImportParams { Name = "ECDH", NamedCurve = namedCurve }, extractable, keyUsages);
            // The wrapper holds only PublicKey, so it can be the other party in DeriveBits but not
            // the local party, which needs a private key.
            return new BrowserWASM.BrowserWASMECDHKey(new CryptoKeyPair { PublicKey = key });
        }
        public override async Task<PortableECDHKey> ImportECDHKey(byte[] publicKeySpki, byte[] privateKeyPkcs8, string namedCurve = "P-521", bool extractable = true)
        {
            // The private key gets the derive usages; the public key, imported below, gets none.
            var keyUsages = new[] { "deriveBits", "deriveKey", };
            var privateKey = await SubtleCrypto.ImportKey<CryptoKey>("pkcs8", privateKeyPkcs8, new EcKeyImportParams { Name = "ECDH", NamedCurve = namedCurve }, extractable, keyUsages);
            var publicKey = await SubtleCrypto.ImportKey<CryptoKey>("spki", publicKeySpki, new EcKeyImportParams { Name = "ECDH", NamedCurve = namedCurve }, extractable, Array.Empty<string>());
            return new BrowserWASM.BrowserWASMECDHKey(new CryptoKeyPair { PublicKey = publicKey, PrivateKey = privateKey });
        }
        /// <summary>
        /// Returns the bitLength result of ECDH between localPartyKey.PrivateKey and otherPartyKey.PublicKey
        /// </summary>
        /// <param name="localPartyKey"></param>
        /// <param name="otherPartyKey"></param>
        /// <param name="bitLength"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        public override async Task<byte[]> DeriveBits(PortableECDHKey localPartyKey, PortableECDHKey otherPartyKey, int bitLength)
        {
            if (localPartyKey is not BrowserWASM.BrowserWASMECDHKey localWASMKey) throw new NotImplementedException();
            if (otherPartyKey is not BrowserWASM.BrowserWASMECDHKey otherWASMKey) throw new NotImplementedException();
            // Rejects zero and negative lengths before any key is touched.
            if (bitLength <= 0) throw new ArgumentOutOfRangeException(nameof(bitLength));

            using var localPartyPrivateKey = localWASMKey.Key.PrivateKey;
            // A key imported from a public key alone fails here when used as the local party.
            if (localPartyPrivateKey == null) throw new ArgumentNullException($"{nameof(localPartyKey)}.Key.PrivateKey cannot be null");
            using var otherPartyPublicKey = otherWASMKey.Key.PublicKey;
            if (otherPartyPublicKey == null) throw new ArgumentNullException($"{nameof(otherPartyKey)}.Key.PublicKey cannot be null");

            // The other party's public key goes in the params, and the local private key is the
            // base key.
            using var result = await SubtleCrypto.DeriveBits(new EcdhKeyDeriveParams { Public = otherPartyPublicKey }, localPartyPrivateKey, bitLength);
            return result.ReadBytes();
        }
        /// <summary>
        /// Returns ECDH bits for local and other party keys. ECDH bits will be the maximum value that can be produced for the local key's NamedCurve.
        /// </summary>
        /// <param name="localPartyKey"></param>
        /// <param name="otherPartyKey"></param>
        /// <returns></returns>
        public override Task<byte[]> DeriveBits(PortableECDHKey localPartyKey, PortableECDHKey otherPartyKey)
        {
            // The bit length comes from the local key's curve through the base class helper, and
            // the other key is assumed to use the same curve.
            var bitLength = PortableCrypto.NamedCurveBitLength(localPartyKey.NamedCurve, true);
            return DeriveBits(localPartyKey, otherPartyKey, bitLength);
        }
        /// <summary>
        /// Generates an ECDSA private and public key. The key must use a named curve.
        /// </summary>
        /// <param name="namedCurve"></param>
        /// <param name="extractable"></param>
        /// <returns></returns>
        public override async Task<PortableECDSAKey> GenerateECDSAKey(string namedCurve = "P-521", bool extractable = true)
        {
            // The pair's private key is used for signing and its public key for verifying.
            var keyUsages = new[] { "sign", "verify", };
            var key = await SubtleCrypto.GenerateKey<CryptoKeyPair>(new EcKeyGenParams
            {
                Name = "ECDSA",
                NamedCurve = namedCurve,
            }, extractable, keyUsages);
            return new BrowserWASM.BrowserWASMECDSAKey(key);
        }
        public override async Task<byte[]> ExportPublicKeySpki(PortableECDSAKey key)
        {
            // Works for both generated pairs and public-only imports.
            if (key is not BrowserWASM.BrowserWASMECDSAKey k) throw new NotImplementedException();
            using var publicKey = k.Key.PublicKey;
            using var exportedKey = await SubtleCrypto.ExportKeySpki(key: publicKey);
            return exportedKey.ReadBytes();
        }
        public override async Task<byte[]> ExportPrivateKeyPkcs8(PortableECDSAKey key)
        {
            if (key is not BrowserWASM.BrowserWASMECDSAKey k) throw new NotImplementedException();
            using var privateKey = k.Key.PrivateKey;
            using var exportedKey = await SubtleCrypto.ExportKeyPkcs8(key: privateKey);
            return exportedKey.ReadBytes();
        }
        public override async Task<PortableECDSAKey> ImportECDSAKey(byte[] publicKeySpkiData, string namedCurve = "P-521", bool extractable = true)
        {
            // A public-only ECDSA key can verify but not sign.
            var keyUsages = new[] { "verify" };
            var key = await SubtleCrypto.ImportKey<CryptoKey>("spki", publicKeySpkiData, new EcKeyImportParams { Name = "ECDSA", NamedCurve = namedCurve }, extractable, keyUsages);
            return new BrowserWASM.BrowserWASMECDSAKey(new CryptoKeyPair { PublicKey = key });
        }
        public override async Task<PortableECDSAKey> ImportECDSAKey(byte[] publicKeySpkiData, byte[] privateKeyPkcs8Data, string namedCurve = "P-521", bool extractable = true)
        {
            // The private key gets sign and the public key gets verify, matching the usages from
            // GenerateECDSAKey.
            var keyUsages = new[] { "sign" };
            var keyUsagesPublicKey = new[] { "verify" };
            var privateKey = await SubtleCrypto.ImportKey<CryptoKey>("pkcs8", privateKeyPkcs8Data, new EcKeyImportParams { Name = "ECDSA", NamedCurve = namedCurve }, extractable, keyUsages);
            var key = await SubtleCrypto.ImportKey<CryptoKey>("spki", publicKeySpkiData, new EcKeyImportParams { Name = "ECDSA", NamedCurve = namedCurve }, extractable, keyUsagesPublicKey);
            return new BrowserWASM.BrowserWASMECDSAKey(new CryptoKeyPair { PublicKey = key, PrivateKey = privateKey });
        }
        /// <summary>
        /// Checks if data is signed
        /// </summary>
        /// <param name="key"></param>
        /// <param name="data"></param>
        /// <param name="signature"></param>
        /// <param name="hashName"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public override async Task<bool> Verify(PortableECDSAKey key, byte[] data, byte[] signature, string hashName = "SHA-512")
        {
            // A key without a public key cannot verify.
            if (key is not BrowserWASM.BrowserWASMECDSAKey wasmKey) throw new NotImplementedException();
            using var verificationKey = wasmKey.Key.PublicKey;
            using var signatureUint8Array = new Uint8Array(signature);
            // The signature is passed as the Uint8Array's ArrayBuffer, and the data as byte[].
            using var signatureArrayBuffer = signatureUint8Array.Buffer;
            // Returns false on a signature mismatch rather than throwing. hashName must match the
            // one used to sign.
            var ret = await SubtleCrypto.Verify(new EcdsaParams { Hash = hashName }, verificationKey, signatureArrayBuffer, data);
            return ret;
        }

        public override async Task<byte[]> Sign(PortableECDSAKey key, byte[] data, string hashName = "SHA-512")
        {
            if (key is not BrowserWASM.BrowserWASMECDSAKey wasmKey) throw new NotImplementedException();
            using var signingKey = wasmKey.Key.PrivateKey;
            // The signature uses Web Crypto's ECDSA format, the raw r and s values joined
            // together.
            using var sign = await SubtleCrypto.Sign(new EcdsaParams { Hash = hashName }, signingKey, data);
            return sign.ReadBytes();
        }
        public override async Task<PortableEd25519Key> GenerateEd25519Key(bool extractable = true)
        {
            // Skips SubtleCrypto only after a failed attempt; an untested state (null) or a known
            // success (true) both try the browser first.
            if (_ed25519Supported != false)
            {
                try
                {
                    // test if Ed25519 key generation is supported
                    var keyUsages = new[] { "sign", "verify", };
                    var key = await SubtleCrypto.GenerateKey<CryptoKeyPair>(new EcKeyGenParams
                    {
                        Name = "Ed25519",
                    }, extractable, keyUsages);
                    // Stored in the static flag, so later generate and import calls keep using the
                    // browser path.
                    _ed25519Supported = true;
                    return new BrowserWASMEd25519Key(key);
                }
                catch
                {
                    // Any failure is recorded as no support, and no later call on any instance
                    // retries SubtleCrypto for Ed25519.
                    _ed25519Supported = false;
                }
            }
            // fallback
            var (publicKey, seed) = Ed25519Managed.GenerateKeyPair();
            return new DotNetEd25519Key(seed, publicKey);
        }

        /// <summary>
        /// Dispatches on the concrete key type, so keys from either the browser or the managed path
        /// export the same way.
        /// </summary>
        public override async Task<byte[]> ExportPublicKeySpki(PortableEd25519Key key)
        {
#pragma warning disable SYSLIB5006
            if (key is BrowserWASM.BrowserWASMEd25519Key k)
            {
                using var publicKey = k.Key.PublicKey;
                using var exportedKey = await SubtleCrypto.ExportKeySpki(key: publicKey);
                return exportedKey.ReadBytes();
            }
            if (key is DotNetEd25519Key k2)
            {
                // Builds the SPKI bytes in managed code from the raw public key.
                return Ed25519Managed.EncodeSpki(k2.PublicKeyBytes);
            }
#pragma warning restore SYSLIB5006
            throw new NotImplementedException();
        }

        public override async Task<byte[]> ExportPrivateKeyPkcs8(PortableEd25519Key key)
        {
#pragma warning disable SYSLIB5006
            if (key is BrowserWASM.BrowserWASMEd25519Key k)
            {
                using var privateKey = k.Key.PrivateKey;
                using var exportedKey = await SubtleCrypto.ExportKeyPkcs8(key: privateKey);
                return exportedKey.ReadBytes();
            }
            if (key is DotNetEd25519Key k2)
            {
                // A managed key without a seed holds only a public key and cannot export a private
                // one.
                if (k2.Seed == null) throw new InvalidOperationException("Key does not contain a private key");
                return Ed25519Managed.EncodePkcs8(k2.Seed);
            }
#pragma warning restore SYSLIB5006
            throw new NotImplementedException();
        }

        public override async Task<PortableEd25519Key> ImportEd25519Key(byte[] publicKeySpkiData, bool extractable = true)
        {
            if (_ed25519Supported != false)
            {
                try
                {
                    // test if Ed25519 key import is supported
                    var keyUsages = new[] { "verify" };
                    // Importing both tests browser support and creates the key; a malformed SPKI
                    // also lands in the catch block.
                    var key = await SubtleCrypto.ImportKey<CryptoKey>("spki", publicKeySpkiData, "Ed25519", extractable, keyUsages);
                    _ed25519Supported = true;
                    return new BrowserWASMEd25519Key(new CryptoKeyPair { PublicKey = key });
                }
                catch
                {
                    _ed25519Supported = false;
                }
            }
            // fallback
            return new DotNetEd25519Key(Ed25519Managed.DecodeSpki(publicKeySpkiData));
        }
        public override async Task<PortableEd25519Key> ImportEd25519Key(byte[] publicKeySpkiData, byte[] privateKeyPkcs8Data, bool extractable = true)
        {
            if (_ed25519Supported != false)
            {
                try
                {
                    // test if Ed25519 key import is supported
                    var keyUsages = new[] { "sign" };
                    var keyUsagesPublicKey = new[] { "verify" };
                    // The private key is imported first; if either import throws, the fallback
                    // decodes both inputs in managed code.
                    var privateKey = await SubtleCrypto.ImportKey<CryptoKey>("pkcs8", privateKeyPkcs8Data, "Ed25519", extractable, keyUsages);
                    var key = await SubtleCrypto.ImportKey<CryptoKey>("spki", publicKeySpkiData, "Ed25519", extractable, keyUsagesPublicKey);
                    _ed25519Supported = true;
                    return new BrowserWASMEd25519Key(new CryptoKeyPair { PublicKey = key, PrivateKey = privateKey });
                }
                catch
                {
                    _ed25519Supported = false;
                }
            }
            // fallback
            var pubBytes = Ed25519Managed.DecodeSpki(publicKeySpkiData);
            // The managed path recovers the 32-byte seed from PKCS#8 and uses it as the private
            // key.
            var seed32 = Ed25519Managed.DecodePkcs8(privateKeyPkcs8Data);
            return new DotNetEd25519Key(seed32, pubBytes);
        }
        public override async Task<byte[]> Sign(PortableEd25519Key key, byte[] data)
        {
#pragma warning disable SYSLIB5006
            if (key is BrowserWASM.BrowserWASMEd25519Key k)
            {
                using var signingKey = k.Key.PrivateKey;
                // Ed25519 takes no hash parameter, so only the algorithm name is passed.
                using var sign = await SubtleCrypto.Sign("Ed25519", signingKey, data);
                return sign.ReadBytes();
            }
            if (key is DotNetEd25519Key k2)
            {
                if (k2.Seed == null) throw new InvalidOperationException("Key does not contain a private key");
                // Signs in managed code with the seed; the result has the same form as the browser
                // signature.
                return Ed25519Managed.Sign(k2.Seed, data);
            }
#pragma warning restore SYSLIB5006
            throw new NotImplementedException();
        }
        public override async Task<bool> Verify(PortableEd25519Key key, byte[] data, byte[] signature)
        {
#pragma warning disable SYSLIB5006
            if (key is BrowserWASM.BrowserWASMEd25519Key k)
            {
                using var verificationKey = k.Key.PublicKey;
                using var signatureUint8Array = new Uint8Array(signature);
                using var signatureArrayBuffer = signatureUint8Array.Buffer;
                // Returns false on a mismatch, as the ECDSA Verify does.
                var ret = await SubtleCrypto.Verify("Ed25519", verificationKey, signatureArrayBuffer, data);
                return ret;
            }
            if (key is DotNetEd25519Key k2)
            {
                // Needs only the public key bytes, so keys imported without a private key can
                // verify.
                return Ed25519Managed.Verify(k2.PublicKeyBytes, data, signature);
            }
#pragma warning restore SYSLIB5006
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns length number of cryptographically random bytes in a new byte[]
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        public override byte[] RandomBytes(int length)
        {
            // Uses .NET's RandomNumberGenerator rather than the browser, so this call stays
            // synchronous and needs no crypto.subtle.
            return RandomNumberGenerator.GetBytes(length);
        }
        /// <summary>
        /// Fills the provided data byte[] with cryptographically random bytes
        /// </summary>
        /// <param name="data"></param>
        public override void RandomBytesFill(byte[] data)
        {
            // Overwrites every byte of data in place.
            RandomNumberGenerator.Fill(data);
        }
        /// <summary>
        /// Fills the provided data byte[] with cryptographically random bytes
        /// </summary>
        /// <param name="data"></param>
        public override void RandomBytesFill(Span<byte> data)
        {
            RandomNumberGenerator.Fill(data);
        }
        /// <summary>
        /// Computes the hash of the given data using the specified hash algorithm
        /// </summary>
        /// <param name="hashName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public override async Task<byte[]> Digest(string hashName, byte[] data)
        {
            // hashName uses Web Crypto names such as "SHA-256"; the ArrayBuffer result is disposed
            // after being copied out.
            using var result = await SubtleCrypto.Digest(hashName, data);
            return result.ReadBytes();
        }
        /// <summary>
        /// Computes the hash of the given data using the specified hash algorithm
        /// </summary>
        /// <param name="hashName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<ArrayBuffer> Digest(string hashName, TypedArray data) => await SubtleCrypto.Digest(hashName, data);
        /// <summary>
        /// Computes the hash of the given data using the specified hash algorithm
        /// </summary>
        /// <param name="hashName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<ArrayBuffer> Digest(string hashName, ArrayBuffer data) => await SubtleCrypto.Digest(hashName, data);
        /// <summary>
        /// Computes the hash of the given data using the specified hash algorithm
        /// </summary>
        /// <param name="hashName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public async Task<ArrayBuffer> Digest(string hashName, DataView data) => await SubtleCrypto.Digest(hashName, data);
    }
}
