/*
 * Destination of an external image copy: texture, mip level, origin and aspect, plus colour space
 * and alpha premultiplication; Origin is typed as a Union of a uint sequence and GPUOrigin3DDict.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUCopyExternalImageDestInfo
    {
        public EnumString<PredefinedColorSpace>? ColorSpace { get; set; }
        /// <summary>
        /// Non-nullable, so this is false unless set.
        /// </summary>
        public bool PremultipliedAlpha { get; set; }
        public GPUTexture? Texture { get; set; }
        public uint? MipLevel { get; set; }
        public Union<IEnumerable<uint>, GPUOrigin3DDict>? Origin { get; set; }
        public EnumString<GPUTextureAspect>? Aspect { get; set; }
    }
}
