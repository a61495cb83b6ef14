/*
 * Hit test setup for transient input: a profile string, a list of entity type names and an offset
 * ray.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRTransientInputHitTestOptionsInit
    {
        public string? Profile { get; set; }
        public IEnumerable<string>? EntityTypes { get; set; }
        public XRRay? OffsetRay { get; set; }
    }
}
