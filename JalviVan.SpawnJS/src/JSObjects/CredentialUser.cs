/*
 * User entity. Unlike the credential ids, Id accepts a Uint8Array rather than a TypedArray.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CredentialUser
    {
        public Union<ArrayBuffer, Uint8Array, DataView, byte[]>? Id { get; set; }
        public string? Name { get; set; }
        public string? DisplayName { get; set; }
    }
}
