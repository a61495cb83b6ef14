/*
 * Holds RSA key generation parameters: the modulus length, the public exponent bytes, the hash as
 * a name or an RsaHash object, and the algorithm name.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RsaHashedKeyGenParams
    {
        public int ModulusLength { get; set; }
        public byte[]? PublicExponent { get; set; }
        public Union<string, RsaHash>? Hash { get; set; }
        public string? Name { get; set; }
    }
}
