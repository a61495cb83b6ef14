using System.Text.Json.Serialization;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.JSObjects
{
    // XRProjectionLayerInit
    /// <summary>XR projection layer initialization dictionary, used as input to create a projection layer.</summary>
    [JSCodec]
    public partial class XRProjectionLayerInit
    {
        /// <summary>Enables you to indicate whether the layer is a layer containing stereo content (`array`) or a single eye layer.</summary>
        public string? TextureType { get; set; }
        /// <summary>Determines the layer's preferred color format.</summary>
        public uint? ColorFormat { get; set; }
        /// <summary>Determines the layer's preferred depths format.</summary>
        public uint? DepthFormat { get; set; }
        /// <summary>Determines the layer's scale factor. Default value: 1.0. UNRESTRICTED</summary>
        public float? ScaleFactor { get; set; }
    }
}
