/*
 * Credential get options: the public-key options, an AbortSignal and a mediation string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CredentialGetPublicKeyOptions
    {
        public CredentialGetPublicKey? PublicKey { get; set; }
        public AbortSignal? Signal { get; set; }
        public string? Mediation { get; set; }
    }
}
