/*
 * Placement of a quad media layer: an optional space, transform, width and height.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRMediaQuadLayerInit
    {
        public XRSpace? Space { get; set; }
        public XRRigidTransform? Transform { get; set; }
        public float? Width { get; set; }
        public float? Height { get; set; }
    }
}
