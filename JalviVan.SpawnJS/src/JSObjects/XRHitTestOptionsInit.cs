/*
 * Hit test setup: an optional space, a list of entity type names and an offset ray.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRHitTestOptionsInit
    {
        public XRSpace? Space { get; set; }
        public IEnumerable<string>? EntityTypes { get; set; }
        public XRRay? OffsetRay { get; set; }
    }
}
