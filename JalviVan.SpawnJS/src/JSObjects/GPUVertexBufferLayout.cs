/*
 * Vertex buffer layout: an attribute sequence, a non-nullable ArrayStride that defaults to 0, and
 * an optional step mode.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUVertexBufferLayout
    {
        public IEnumerable<GPUVertexAttribute>? Attributes { get; set; }
        public ulong ArrayStride { get; set; }
        public EnumString<GPUVertexStepMode>? StepMode { get; set; }
    }
}
