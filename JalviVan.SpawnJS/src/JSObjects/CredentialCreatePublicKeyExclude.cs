/*
 * One credential to exclude: its id as an ArrayBuffer, TypedArray, DataView or byte[], plus its
 * transports and type.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CredentialCreatePublicKeyExclude
    {
        public Union<ArrayBuffer, TypedArray, DataView, byte[]>? Id { get; set; }
        public List<string>? Transports { get; set; }
        public string? Type { get; set; }
    }
}
