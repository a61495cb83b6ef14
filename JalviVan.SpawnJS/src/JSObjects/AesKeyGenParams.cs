/*
 * AES key generation parameters. Length is not nullable, so it is 0 unless set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AesKeyGenParams
    {
        public int Length { get; set; }
        public string? Name { get; set; }
    }
}
