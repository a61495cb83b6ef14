/*
 * Placement of an equirect media layer: space, rigid transform, radius, and the central
 * horizontal, upper vertical and lower vertical angles, all of them optional.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XRMediaEquirectLayerInit
    {
        public XRSpace? Space { get; set; }
        public XRRigidTransform? Transform { get; set; }
        public float? Radius { get; set; }
        public float? CentralHorizontalAngle { get; set; }
        public float? UpperVerticalAngle { get; set; }
        public float? LowerVerticalAngle { get; set; }
    }
}
