/*
 * Holds the id, icon URL, name and password strings used for a password credential.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class PasswordCredentialData
    {
        public string? Id { get; set; }
        public string? IconURL { get; set; }
        public string? Name { get; set; }
        public string? Password { get; set; }
    }
}
