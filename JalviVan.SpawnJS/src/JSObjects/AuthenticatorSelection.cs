/*
 * Authenticator selection criteria. Three fields are free strings, and RequireResidentKey is a
 * nullable bool.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AuthenticatorSelection
    {
        public string? AuthenticatorAttachment { get; set; }
        public string? ResidentKey { get; set; }
        public bool? RequireResidentKey { get; set; }
        public string? UserVerification { get; set; }
    }
}
