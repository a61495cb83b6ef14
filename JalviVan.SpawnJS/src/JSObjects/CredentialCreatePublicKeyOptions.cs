/*
 * Credential creation options: the public-key options plus an AbortSignal.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CredentialCreatePublicKeyOptions
    {
        public CredentialCreatePublicKey? PublicKey { get; set; }
        public AbortSignal? Signal { get; set; }
    }
}
