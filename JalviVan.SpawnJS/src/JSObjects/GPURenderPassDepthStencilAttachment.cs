/*
 * Depth-stencil attachment: a Union-typed view plus separate clear values, load and store op
 * strings and read-only flags for depth and for stencil, every one of them nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPURenderPassDepthStencilAttachment
    {
        public Union<GPUTextureView, GPUTexture>? View { get; set; }
        public float? DepthClearValue { get; set; }
        public string? DepthLoadOp { get; set; }
        public string? DepthStoreOp { get; set; }
        public uint? StencilClearValue { get; set; }
        public string? StencilLoadOp { get; set; }
        public string? StencilStoreOp { get; set; }
        public bool? DepthReadOnly { get; set; }
        public bool? StencilReadOnly { get; set; }
    }
}
