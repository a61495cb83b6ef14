// Stands in for the browser's window.crypto and its Web Crypto API (crypto.subtle) for the
// algorithms JalviVan.SpawnJS.Cryptography calls: AES-CBC, AES-GCM, PBKDF2, ECDH, ECDSA, Ed25519
// and the SHA digests. The work is done by .NET's System.Security.Cryptography and, for Ed25519,
// by BouncyCastle; methods return promises (Tasks) and reject with the DOMException names a
// browser uses. AES-GCM takes the 12-byte nonces .NET's AesGcm supports.
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.EdEC;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Security;

namespace BrowserJS
{
    /// <summary>
    /// A CryptoKey: type, extractable, algorithm and usages as JS properties; the material (raw bytes,
    /// an ECDsa/ECDiffieHellman, or the Ed25519 seed/public key) only on the .NET side.
    /// </summary>
    public class JsCryptoKey : JsObject
    {
        public string Type { get; }
        public string Name { get; }
        public string? NamedCurve { get; }
        public bool Extractable { get; }
        public string[] Usages { get; }
        public object Material { get; }

        public JsCryptoKey(string type, string name, string? namedCurve, bool extractable, string[] usages, object material)
        {
            (Type, Name, NamedCurve, Extractable, Usages, Material) = (type, name, namedCurve, extractable, usages, material);
            var algorithm = new JsObject();
            algorithm["name"] = name;
            if (namedCurve != null) algorithm["namedCurve"] = namedCurve;
            // Every secret key gets algorithm.length here, PBKDF2 keys included, whereas a
            // browser's PBKDF2 key algorithm carries only its name.
            if (material is byte[] raw && type == "secret") algorithm["length"] = (double)raw.Length * 8;
            Set("type", type);
            Set("extractable", extractable);
            Set("algorithm", algorithm);
            Set("usages", new JsArray(usages));
        }
    }

    public partial class Browser
    {
        /// <summary>Algorithm names crypto.subtle refuses with NotSupportedError, as a browser without them does.</summary>
        public HashSet<string> UnsupportedAlgorithms { get; } = new(StringComparer.OrdinalIgnoreCase);

        static readonly Dictionary<string, (string[] Secret, string[] Public, string[] Private)> KeyUsages = new(StringComparer.OrdinalIgnoreCase)
        {
            ["AES-CBC"] = (["encrypt", "decrypt", "wrapKey", "unwrapKey"], [], []),
            ["AES-GCM"] = (["encrypt", "decrypt", "wrapKey", "unwrapKey"], [], []),
            ["PBKDF2"] = (["deriveKey", "deriveBits"], [], []),
            ["ECDH"] = ([], [], ["deriveKey", "deriveBits"]),
            ["ECDSA"] = ([], ["verify"], ["sign"]),
            ["Ed25519"] = ([], ["verify"], ["sign"]),
        };

        static readonly AlgorithmIdentifier Ed25519Id = new(EdECObjectIdentifiers.id_Ed25519);

        partial void InstallCrypto()
        {
            // A null length for deriveBits, which a browser takes as the whole ECDH secret, fails
            // the unboxing here and comes back as an OperationError rejection.
            var subtle = new JsObject()
                .Method("generateKey", (_, a) => Promise(() => GenerateKey(Alg(a[0]), (bool)a[1]!, Strings(a[2]))))
                .Method("importKey", (_, a) => Promise(() => ImportKey((string)a[0]!, GetBytes(a[1]!), Alg(a[2]), (bool)a[3]!, Strings(a[4]))))
                .Method("exportKey", (_, a) => Promise(() => Buffer(ExportKey((string)a[0]!, Key(a[1])))))
                .Method("encrypt", (_, a) => Promise(() => Buffer(Cipher(true, Alg(a[0]), Key(a[1]), GetBytes(a[2]!)))))
                .Method("decrypt", (_, a) => Promise(() => Buffer(Cipher(false, Alg(a[0]), Key(a[1]), GetBytes(a[2]!)))))
                .Method("sign", (_, a) => Promise(() => Buffer(Sign(Alg(a[0]), Key(a[1]), GetBytes(a[2]!)))))
                .Method("verify", (_, a) => Promise(() => Verify(Alg(a[0]), Key(a[1]), GetBytes(a[2]!), GetBytes(a[3]!))))
                .Method("deriveBits", (_, a) => Promise(() => Buffer(DeriveBits(Alg(a[0]), Key(a[1]), (int)(double)a[2]!, "deriveBits"))))
                .Method("deriveKey", (_, a) => Promise(() => DeriveKey(Alg(a[0]), Key(a[1]), Alg(a[2]), (bool)a[3]!, Strings(a[4]))))
                .Method("digest", (_, a) => Promise(() => Buffer(Digest(Alg(a[0]).Name, GetBytes(a[1]!)))));
            // Only subtle is set on crypto, whereas a browser's crypto also has getRandomValues
            // and randomUUID, and its subtle also has wrapKey and unwrapKey.
            var crypto = new JsObject();
            crypto["subtle"] = subtle;
            Global["crypto"] = crypto;
        }

        /// <summary>A settled promise: the body's result, or its error as a rejection.</summary>
        static Task<object?> Promise(Func<object?> body)
        {
            // The body runs at once on the caller's thread and the returned task is already
            // complete, whereas a browser performs the operation and settles the promise later.
            try { return Task.FromResult(body()); }
            catch (JsError e) { return Task.FromException<object?>(e); }
            catch (Exception e) { return Task.FromException<object?>(new JsError("OperationError", e.Message)); }
        }

        /// <summary>An algorithm argument: a name, or a dictionary with a name.</summary>
        (string Name, JsObject Params) Alg(object? arg)
        {
            var (name, dict) = arg is JsObject o ? (o.Get("name") as string, o) : (arg as string, new JsObject());
            if (name == null) throw new JsError("TypeError", "The algorithm has no name");
            var known = KeyUsages.Keys.Concat(["SHA-1", "SHA-256", "SHA-384", "SHA-512"]).FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            if (known == null || UnsupportedAlgorithms.Contains(known)) throw new JsError("NotSupportedError", $"Algorithm {name} is not supported");
            return (known, dict);
        }

        static string[] Strings(object? arg) => arg is JsArray list ? list.Items.Select(x => (string)x!).ToArray() : throw new JsError("TypeError", "Key usages must be an array");

        static JsCryptoKey Key(object? arg) => arg as JsCryptoKey ?? throw new JsError("TypeError", "The key is not a CryptoKey");

        JsArrayBuffer Buffer(byte[] data) => new(data, _arrayBufferPrototype);

        byte[] Param(JsObject dict, string name) => dict.Get(name) is { } v ? GetBytes(v) : throw new JsError("TypeError", $"The algorithm has no {name}");

        static void Require(JsCryptoKey key, string name, string usage)
        {
            if (key.Name != name) throw new JsError("InvalidAccessError", $"The key is a {key.Name} key, not {name}");
            if (!key.Usages.Contains(usage)) throw new JsError("InvalidAccessError", $"The key does not allow {usage}");
        }

        /// <summary>The usages a key of this type gets; a generated pair splits the asked usages between its halves.</summary>
        static string[] Usages(string name, string type, string[] usages, bool generated)
        {
            var allowed = KeyUsages[name];
            var forType = type == "secret" ? allowed.Secret : type == "public" ? allowed.Public : allowed.Private;
            var valid = generated ? allowed.Secret.Concat(allowed.Public).Concat(allowed.Private) : forType;
            // An empty usage list passes this check, whereas a browser rejects with SyntaxError a
            // secret or private key that has no usages, including a generated pair whose private
            // half would get none.
            if (usages.Except(valid).Any()) throw new JsError("SyntaxError", $"A {type} {name} key cannot have usages {string.Join(",", usages)}");
            return forType.Intersect(usages).ToArray();
        }

        static ECCurve Curve(string? namedCurve) => namedCurve switch
        {
            "P-256" => ECCurve.NamedCurves.nistP256,
            "P-384" => ECCurve.NamedCurves.nistP384,
            "P-521" => ECCurve.NamedCurves.nistP521,
            _ => throw new JsError("NotSupportedError", $"Named curve {namedCurve} is not supported"),
        };

        static HashAlgorithmName Hash(object? hash) => ((hash is JsObject o ? o.Get("name") : hash) as string) switch
        {
            "SHA-1" => HashAlgorithmName.SHA1,
            "SHA-256" => HashAlgorithmName.SHA256,
            "SHA-384" => HashAlgorithmName.SHA384,
            "SHA-512" => HashAlgorithmName.SHA512,
            var other => throw new JsError("NotSupportedError", $"Hash {other} is not supported"),
        };

        static JsCryptoKey Secret(string name, byte[] raw, bool extractable, string[] usages, bool generated)
            => new("secret", name, null, extractable, Usages(name, "secret", usages, generated), raw);

        static object GenerateKey((string Name, JsObject Params) alg, bool extractable, string[] usages)
        {
            var (name, p) = alg;
            var curve = p.Get("namedCurve") as string;
            (object Private, object Public) material;
            switch (name)
            {
                case "AES-CBC" or "AES-GCM":
                    var length = p.Get("length") as double?;
                    if (length is not (128 or 192 or 256)) throw new JsError("OperationError", "AES key length must be 128, 192 or 256 bits");
                    return Secret(name, RandomNumberGenerator.GetBytes((int)length / 8), extractable, usages, true);
                case "ECDSA":
                    var ecdsa = ECDsa.Create(Curve(curve));
                    material = (ecdsa, ECDsa.Create(ecdsa.ExportParameters(false)));
                    break;
                case "ECDH":
                    var ecdh = ECDiffieHellman.Create(Curve(curve));
                    material = (ecdh, ECDiffieHellman.Create(ecdh.ExportParameters(false)));
                    break;
                case "Ed25519":
                    var seed = new Ed25519PrivateKeyParameters(new SecureRandom());
                    material = (seed.GetEncoded(), seed.GeneratePublicKey().GetEncoded());
                    curve = null;
                    break;
                default:
                    throw new JsError("NotSupportedError", $"generateKey does not support {name}");
            }
            var pair = new JsObject();
            pair["publicKey"] = new JsCryptoKey("public", name, curve, true, Usages(name, "public", usages, true), material.Public);
            pair["privateKey"] = new JsCryptoKey("private", name, curve, extractable, Usages(name, "private", usages, true), material.Private);
            return pair;
        }

        static JsCryptoKey ImportKey(string format, byte[] data, (string Name, JsObject Params) alg, bool extractable, string[] usages)
        {
            var name = alg.Name;
            if (name is "AES-CBC" or "AES-GCM" or "PBKDF2")
            {
                if (format != "raw") throw new JsError("NotSupportedError", $"{name} keys are imported from raw only");
                if (name != "PBKDF2" && data.Length is not (16 or 24 or 32)) throw new JsError("DataError", "AES key data must be 128, 192 or 256 bits");
                if (name == "PBKDF2" && extractable) throw new JsError("SyntaxError", "PBKDF2 keys cannot be extractable");
                return Secret(name, data, extractable, usages, false);
            }
            // ECDSA, ECDH and Ed25519 keys come only from spki or pkcs8 here, whereas a browser
            // also imports them from jwk and imports public keys from raw.
            var type = format switch { "spki" => "public", "pkcs8" => "private", _ => throw new JsError("NotSupportedError", $"{name} keys are not imported from {format}") };
            var curve = name == "Ed25519" ? null : alg.Params.Get("namedCurve") as string;
            object material;
            try
            {
                if (name == "Ed25519")
                {
                    material = type == "public" ? ((Ed25519PublicKeyParameters)PublicKeyFactory.CreateKey(data)).GetEncoded() : ((Ed25519PrivateKeyParameters)PrivateKeyFactory.CreateKey(data)).GetEncoded();
                }
                else
                {
                    ECAlgorithm ec = name == "ECDSA" ? ECDsa.Create() : ECDiffieHellman.Create();
                    if (type == "public") ec.ImportSubjectPublicKeyInfo(data, out _); else ec.ImportPkcs8PrivateKey(data, out _);
                    Curve(curve); // refuses unknown names; a known curve's size is in its name ("P-256" …)
                    if (ec.KeySize != int.Parse(curve![2..])) throw new JsError("DataError", $"The key is not on {curve}");
                    material = ec;
                }
            }
            catch (Exception e) when (e is not JsError)
            {
                throw new JsError("DataError", e.Message);
            }
            return new JsCryptoKey(type, name, curve, extractable, Usages(name, type, usages, false), material);
        }

        static byte[] ExportKey(string format, JsCryptoKey key)
        {
            if (!key.Extractable) throw new JsError("InvalidAccessError", "The key is not extractable");
            // Export as jwk, and raw export of public keys, both of which a browser offers, fall
            // through to the InvalidAccessError arm here.
            return (format, key.Type, key.Material) switch
            {
                ("raw", "secret", byte[] raw) => raw.ToArray(),
                ("spki", "public", ECAlgorithm ec) => ec.ExportSubjectPublicKeyInfo(),
                ("pkcs8", "private", ECAlgorithm ec) => ec.ExportPkcs8PrivateKey(),
                ("spki", "public", byte[] publicKey) => new SubjectPublicKeyInfo(Ed25519Id, publicKey).GetDerEncoded(),
                ("pkcs8", "private", byte[] seed) => new PrivateKeyInfo(Ed25519Id, new DerOctetString(seed)).GetDerEncoded(),
                _ => throw new JsError("InvalidAccessError", $"A {key.Type} {key.Name} key cannot be exported as {format}"),
            };
        }

        byte[] Cipher(bool encrypt, (string Name, JsObject Params) alg, JsCryptoKey key, byte[] data)
        {
            Require(key, alg.Name, encrypt ? "encrypt" : "decrypt");
            var raw = (byte[])key.Material;
            var iv = Param(alg.Params, "iv");
            if (alg.Name == "AES-CBC")
            {
                if (iv.Length != 16) throw new JsError("OperationError", "The AES-CBC iv must be 16 bytes");
                using var aes = Aes.Create();
                aes.Key = raw;
                return encrypt ? aes.EncryptCbc(data, iv) : aes.DecryptCbc(data, iv);
            }
            // AES-GCM: the tag follows the ciphertext.
            var tagBytes = (int)(alg.Params.Get("tagLength") as double? ?? 128) / 8;
            // AesGcm takes only tags of 12 to 16 bytes, so a tagLength under 96 bits, which a
            // browser accepts, makes this constructor throw and the call rejects with
            // OperationError.
            using var gcm = new AesGcm(raw, tagBytes);
            if (encrypt)
            {
                var output = new byte[data.Length + tagBytes];
                // The algorithm's additionalData is never read, so it is neither authenticated on
                // encrypt nor checked on decrypt, unlike in a browser.
                gcm.Encrypt(iv, data, output.AsSpan(0, data.Length), output.AsSpan(data.Length));
                return output;
            }
            if (data.Length < tagBytes) throw new JsError("OperationError", "The data is shorter than the tag");
            var plain = new byte[data.Length - tagBytes];
            gcm.Decrypt(iv, data.AsSpan(0, plain.Length), data.AsSpan(plain.Length), plain);
            return plain;
        }

        static byte[] Sign((string Name, JsObject Params) alg, JsCryptoKey key, byte[] data)
        {
            Require(key, alg.Name, "sign");
            if (alg.Name == "ECDSA") return ((ECDsa)key.Material).SignData(data, Hash(alg.Params.Get("hash")));
            var signer = new Ed25519Signer();
            signer.Init(true, new Ed25519PrivateKeyParameters((byte[])key.Material));
            signer.BlockUpdate(data, 0, data.Length);
            return signer.GenerateSignature();
        }

        static bool Verify((string Name, JsObject Params) alg, JsCryptoKey key, byte[] signature, byte[] data)
        {
            Require(key, alg.Name, "verify");
            if (alg.Name == "ECDSA") return ((ECDsa)key.Material).VerifyData(data, signature, Hash(alg.Params.Get("hash")));
            var verifier = new Ed25519Signer();
            verifier.Init(false, new Ed25519PublicKeyParameters((byte[])key.Material));
            verifier.BlockUpdate(data, 0, data.Length);
            return verifier.VerifySignature(signature);
        }

        /// <summary>ECDH: the first length bits of the shared x coordinate. PBKDF2: length bits of the derived key.</summary>
        byte[] DeriveBits((string Name, JsObject Params) alg, JsCryptoKey key, int length, string usage)
        {
            Require(key, alg.Name, usage);
            if (alg.Name == "PBKDF2")
            {
                var iterations = (int)(alg.Params.Get("iterations") as double? ?? 0);
                if (iterations <= 0 || length <= 0 || length % 8 != 0) throw new JsError("OperationError", "Invalid PBKDF2 iterations or length");
                return Rfc2898DeriveBytes.Pbkdf2((byte[])key.Material, Param(alg.Params, "salt"), iterations, Hash(alg.Params.Get("hash")), length / 8);
            }
            if (alg.Name != "ECDH") throw new JsError("NotSupportedError", $"deriveBits does not support {alg.Name}");
            if (alg.Params.Get("public") is not JsCryptoKey { Type: "public", Name: "ECDH" } other || other.NamedCurve != key.NamedCurve)
                throw new JsError("InvalidAccessError", "public must be an ECDH public key on the same curve");
            var secret = ((ECDiffieHellman)key.Material).DeriveRawSecretAgreement(((ECDiffieHellman)other.Material).PublicKey);
            if (length > secret.Length * 8) throw new JsError("OperationError", $"The curve yields only {secret.Length * 8} bits");
            var result = secret[..((length + 7) / 8)];
            if (length % 8 != 0) result[^1] &= (byte)(0xFF << (8 - length % 8));
            return result;
        }

        object DeriveKey((string Name, JsObject Params) alg, JsCryptoKey baseKey, (string Name, JsObject Params) derived, bool extractable, string[] usages)
        {
            // Only AES-CBC and AES-GCM keys can be derived here, whereas a browser also derives
            // AES-CTR, AES-KW and HMAC keys.
            if (derived.Name is not ("AES-CBC" or "AES-GCM")) throw new JsError("NotSupportedError", $"Cannot derive a {derived.Name} key");
            var length = (int)(derived.Params.Get("length") as double? ?? 0);
            return ImportKey("raw", DeriveBits(alg, baseKey, length, "deriveKey"), derived, extractable, usages);
        }

        static byte[] Digest(string name, byte[] data) => name switch
        {
            "SHA-1" => SHA1.HashData(data),
            "SHA-256" => SHA256.HashData(data),
            "SHA-384" => SHA384.HashData(data),
            "SHA-512" => SHA512.HashData(data),
            _ => throw new JsError("NotSupportedError", $"digest does not support {name}"),
        };
    }
}
