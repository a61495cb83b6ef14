/*
 * Primitive state: topology, strip index format, front face and cull mode, each an optional
 * EnumString over its enum, plus a nullable UnclippedDepth flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUPrimitiveState
    {
        public EnumString<GPUPrimitiveTopology>? Topology { get; set; }
        public EnumString<GPUIndexFormat>? StripIndexFormat { get; set; }
        public EnumString<GPUFrontFace>? FrontFace { get; set; }
        public EnumString<GPUCullMode>? CullMode { get; set; }
        public bool? UnclippedDepth { get; set; }
    }
}
