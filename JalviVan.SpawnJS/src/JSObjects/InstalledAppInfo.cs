/*
 * Installed app record with Id, Platform, Url and Version, each a nullable string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class InstalledAppInfo
    {
        public string? Id { get; set; }
        public string? Platform { get; set; }
        public string? Url { get; set; }
        public string? Version { get; set; }
    }
}
