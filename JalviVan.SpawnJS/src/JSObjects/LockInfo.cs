/*
 * Lock description with Name, Mode and ClientId, all nullable strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class LockInfo
    {
        public string? Name { get; set; }
        public string? Mode { get; set; }
        public string? ClientId { get; set; }
    }
}
