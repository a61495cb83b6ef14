using System.Text.Json.Serialization;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.JSObjects
{
    // XRCylinderLayerInit
    /// <summary>XR cylinder layer initialization dictionary, used as input to create a cylinder composition layer.</summary>
    [JSCodec]
    public partial class XRCylinderLayerInit
    {
        /// <summary>Indicates the ratio between the width and height of the cylinder layer's visible section.<br /> Default value: `1.0`. <br />
        /// `UNRESTRICTED`</summary> 
        public float? AspectRatio { get; set; }
        /// <summary>Indicates the radian measure of the arc that contains the cylinder layer, where the height of the cylinder is derived from radius<br/>
        /// `UNRESTRICTED`</summary>
        public float? CentralAngle { get; set; }
        /// <summary>Indicates the radius of the underlying cylinder.<br />
        /// `UNRESTRICTED`</summary>
        public float? Radius { get; set; }
        /// <summary>Indicates the texture type of the layer.</summary>
        public string? TextureType { get; set; }
        /// <summary>The cylinder layer origin in the Space.</summary>
        public XRRigidTransform? Transform { get; set; }
        /// <summary>In which space the cylinder is initially placed in.</summary>
        public XRSpace Space { get; set; } = default!;
        /// <summary>Width of the layer's color textures in pixels.</summary>
        public int ViewPixelWidth { get; set; }
        /// <summary>Height of the layer's color textures in pixels.</summary>
        public int ViewPixelHeight { get; set; }
        /// <inheritdoc cref="XRProjectionLayerInit.ColorFormat" />
        public uint? ColorFormat { get; set; }
        /// <inheritdoc cref="XRProjectionLayerInit.DepthFormat" />
        public uint? DepthFormat { get; set; }
        /// <summary>Whether the layer is static and only updated on request.</summary>
        public bool? IsStatic { get; set; }
        /// <summary>The layout of the layer.</summary>
        public string? Layout { get; set; }
        /// <summary>Number of mip levels of the layer's textures.</summary>
        public int? MipLevels { get; set; }
    }
}
