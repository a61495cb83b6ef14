using System.Text.Json.Serialization;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.JSObjects
{
    // XRQuadLayerInit
    /// <summary>XR quad layer initialization dictionary, used as input to create a quad composition layer.</summary>
    [JSCodec]
    public partial class XRQuadLayerInit
    {
        /// <summary>Height of the quad, with a default value of 1.0, from -1.0 to +1.0.<br />
        /// `UNRESTRICTED`</summary>
        public float? Height { get; set; }
        /// <summary>Width of the quad, with a default value of 1.0, from -1.0 to +1.0.<br />
        /// `UNRESTRICTED`</summary>
        public float? Width { get; set; }
        /// <summary>Enables you to indicate whether the layer is a layer containing stereo content (texture-type will be "array") or is a single-eye layer (texture-type will be "2d").</summary>
        public string? TextureType { get; set; }
        /// <summary>The quad layer origin in the Space.</summary>
        public XRRigidTransform? Transform { get; set; }
        /// <summary>In which space the quad is placed.</summary>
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
