/*
 * Buffer side of a texel copy; Offset is non-nullable, so it is 0 unless set, while BytesPerRow
 * and RowsPerImage may be null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUTexelCopyBufferInfo
    {
        public GPUBuffer? Buffer { get; set; }
        public ulong Offset { get; set; }
        public uint? BytesPerRow { get; set; }
        public uint? RowsPerImage { get; set; }
    }
}
