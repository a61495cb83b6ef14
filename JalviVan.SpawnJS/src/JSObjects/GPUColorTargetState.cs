/*
 * Colour target with an optional format EnumString, an optional blend state and WriteMask as a
 * nullable GPUColorWriteFlags value.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUColorTargetState
    {
        public EnumString<GPUTextureFormat>? Format { get; set; }
        public GPUBlendState? Blend { get; set; }
        public GPUColorWriteFlags? WriteMask { get; set; }
    }
}
