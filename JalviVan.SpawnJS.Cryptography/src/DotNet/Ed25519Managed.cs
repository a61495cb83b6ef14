using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.EdEC;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Security;

namespace JalviVan.SpawnJS.Cryptography.DotNet
{
    /// <summary>
    /// Ed25519 in managed code (BouncyCastle), for runtimes whose Web Crypto has none. Private keys are
    /// the 32-byte seed, public keys the 32-byte encoded point; SPKI and PKCS8 are the same DER forms
    /// Web Crypto imports and exports.
    /// </summary>
    public static class Ed25519Managed
    {
        static readonly AlgorithmIdentifier Algorithm = new(EdECObjectIdentifiers.id_Ed25519);

        public static (byte[] PublicKey, byte[] Seed) GenerateKeyPair()
        {
            var privateKey = new Ed25519PrivateKeyParameters(new SecureRandom());
            return (privateKey.GeneratePublicKey().GetEncoded(), privateKey.GetEncoded());
        }

        public static byte[] Sign(byte[] seed, byte[] data)
        {
            var signer = new Ed25519Signer();
            signer.Init(true, new Ed25519PrivateKeyParameters(seed));
            signer.BlockUpdate(data, 0, data.Length);
            return signer.GenerateSignature();
        }

        public static bool Verify(byte[] publicKey, byte[] data, byte[] signature)
        {
            var verifier = new Ed25519Signer();
            verifier.Init(false, new Ed25519PublicKeyParameters(publicKey));
            verifier.BlockUpdate(data, 0, data.Length);
            return verifier.VerifySignature(signature);
        }

        public static byte[] EncodeSpki(byte[] publicKey) => new SubjectPublicKeyInfo(Algorithm, publicKey).GetDerEncoded();

        public static byte[] DecodeSpki(byte[] spki)
        {
            var key = (Ed25519PublicKeyParameters)PublicKeyFactory.CreateKey(spki);
            return key.GetEncoded();
        }

        /// <summary>PKCS8 holding the seed only (no public key attribute), as Web Crypto writes it.</summary>
        public static byte[] EncodePkcs8(byte[] seed) => new PrivateKeyInfo(Algorithm, new DerOctetString(seed)).GetDerEncoded();

        public static byte[] DecodePkcs8(byte[] pkcs8)
        {
            var key = (Ed25519PrivateKeyParameters)PrivateKeyFactory.CreateKey(pkcs8);
            return key.GetEncoded();
        }
    }
}
