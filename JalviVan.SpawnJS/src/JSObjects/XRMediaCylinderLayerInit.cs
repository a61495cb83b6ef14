/*
 * Placement of a cylinder media layer: space, rigid transform, radius, central angle and aspect
 * ratio, all of them optional.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRMediaCylinderLayerInit
    {
        public XRSpace? Space { get; set; }
        public XRRigidTransform? Transform { get; set; }
        public float? Radius { get; set; }
        public float? CentralAngle { get; set; }
        public float? AspectRatio { get; set; }
    }
}
