/*
 * Colour attachment: View and ResolveTarget are each typed as a Union of GPUTextureView and
 * GPUTexture, followed by the depth slice, the clear colour, and the load and store ops as
 * strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPURenderPassColorAttachment
    {
        public Union<GPUTextureView, GPUTexture>? View { get; set; }
        public uint? DepthSlice { get; set; }
        public Union<GPUTextureView, GPUTexture>? ResolveTarget { get; set; }
        public GPUColorDict? ClearValue { get; set; }
        public string? LoadOp { get; set; }
        public string? StoreOp { get; set; }
    }
}
