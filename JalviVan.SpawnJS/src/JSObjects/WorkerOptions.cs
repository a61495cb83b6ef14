/*
 * Worker options: optional type, credentials and name strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class WorkerOptions
    {
        public string? Type { get; set; }
        public string? Credentials { get; set; }
        public string? Name { get; set; }
    }
}
