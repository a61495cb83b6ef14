/*
 * The fields of one cookie, all nullable. Expires is an EpochDateTime and SameSite is a free
 * string, so the type does not limit its values.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class Cookie
    {
        public string? Domain { get; set; }
        public EpochDateTime? Expires { get; set; }
        public string? Name { get; set; }
        public bool? Partitioned { get; set; }
        public string? Path { get; set; }
        public string? SameSite { get; set; }
        public bool? Secure { get; set; }
        public string? Value { get; set; }
    }
}
