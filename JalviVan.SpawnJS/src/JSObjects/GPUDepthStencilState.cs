/*
 * Depth-stencil state: format and depth compare as strings, depth bias settings, and per-face
 * stencil state with read and write masks.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUDepthStencilState
    {
        public string? Format { get; set; }
        public string? DepthCompare { get; set; }
        public bool? DepthWriteEnabled { get; set; }
        public int DepthBias { get; set; }
        public float DepthBiasSlopeScale { get; set; }
        public float DepthBiasClamp { get; set; }
        public GPUStencilFaceState? StencilFront { get; set; }
        public GPUStencilFaceState? StencilBack { get; set; }
        /// <summary>
        /// Both stencil masks are non-nullable uint, so a new instance holds 0 in each unless they
        /// are assigned.
        /// </summary>
        public uint StencilReadMask { get; set; }
        public uint StencilWriteMask { get; set; }
    }
}
