/*
 * Setup for an equirect XR layer. It takes optional angles, aspect ratio, radius, texture type,
 * transform and space, and needs a view pixel size. It also has the same optional formats, static
 * flag, layout and mip levels as XRCubeLayerInit.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class XREquirectLayerInit
    {
        public float? CentralHorizontalAngle { get; set; }
        public float? LowerVerticalAngle { get; set; }
        public float? AspectRatio { get; set; }
        public float? Radius { get; set; }
        public string? TextureType { get; set; }
        public XRRigidTransform? Transform { get; set; }
        public XRSpace? Space { get; set; }
        public int ViewPixelWidth { get; set; }
        public int ViewPixelHeight { get; set; }
        public uint? ColorFormat { get; set; }
        public uint? DepthFormat { get; set; }
        public bool? IsStatic { get; set; }
        public string? Layout { get; set; }
        public int? MipLevels { get; set; }
    }
}
