/*
 * Vertex stage: buffer layouts, shader module, entry point, and a string-keyed Constants
 * dictionary, all nullable.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUVertexState
    {
        public IEnumerable<GPUVertexBufferLayout>? Buffers { get; set; }
        public GPUShaderModule? Module { get; set; }
        public string? EntryPoint { get; set; }
        public Dictionary<string, object>? Constants { get; set; }
    }
}
