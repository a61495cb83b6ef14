/*
 * Vertex attribute whose Offset and ShaderLocation are non-nullable, so both are 0 unless set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUVertexAttribute
    {
        public EnumString<GPUVertexFormat>? Format { get; set; }
        public ulong Offset { get; set; }
        public uint ShaderLocation { get; set; }
    }
}
