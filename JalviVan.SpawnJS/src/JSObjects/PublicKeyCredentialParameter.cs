/*
 * Pairs a credential type string with an integer algorithm identifier.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class PublicKeyCredentialParameter
    {
        public string? Type { get; set; }
        public int Alg { get; set; }
    }
}
