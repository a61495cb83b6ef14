/*
 * Stencil face state: Compare is an optional EnumString over GPUCompareFunction, and the three
 * operations are strings.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUStencilFaceState
    {
        public EnumString<GPUCompareFunction>? Compare { get; set; }
        public string? FailOp { get; set; }
        public string? DepthFailOp { get; set; }
        public string? PassOp { get; set; }
    }
}
