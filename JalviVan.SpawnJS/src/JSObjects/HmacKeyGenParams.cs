/*
 * HMAC key generation parameters: Hash, a nullable Length, and the algorithm Name.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class HmacKeyGenParams
    {
        public string? Hash { get; set; }
        public int? Length { get; set; }
        public string? Name { get; set; }
    }
}
