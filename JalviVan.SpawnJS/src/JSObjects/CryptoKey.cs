namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// A Web Crypto key. The key material stays in the browser; only its description is readable.
    /// </summary>
    public class CryptoKey : SpawnJSObject
    {
        public CryptoKey(SpawnJSObjectReference _ref) : base(_ref)
        {
        }

        /// <summary>The algorithm the key was made for (with its curve for EC keys).</summary>
        public KeyAlgorithm Algorithm => JSRef.Get<KeyAlgorithm>("algorithm");
    }

    /// <summary>A CryptoKey's algorithm: its name, and for EC keys its named curve.</summary>
    public class KeyAlgorithm
    {
        public string? Name { get; set; }
        public string? NamedCurve { get; set; }
    }
}
