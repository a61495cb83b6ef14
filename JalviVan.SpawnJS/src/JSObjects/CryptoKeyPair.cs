namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// The public and private key of an asymmetric key. Either may be null where only one half is held.
    /// Each read gives a new wrapper of the live key, which the reader may dispose.
    /// </summary>
    public class CryptoKeyPair : SpawnJSObject
    {
        public CryptoKeyPair(SpawnJSObjectReference _ref) : base(_ref)
        {
        }

        /// <summary>A new empty pair, filled through the setters.</summary>
        public CryptoKeyPair() : base(new SpawnJSObjectReference(JS, JS.Host.CreateObject()))
        {
        }

        public CryptoKey? PublicKey { get => JSRef.Get<CryptoKey>("publicKey"); set => JSRef.Set("publicKey", value); }

        public CryptoKey? PrivateKey { get => JSRef.Get<CryptoKey>("privateKey"); set => JSRef.Set("privateKey", value); }
    }
}
