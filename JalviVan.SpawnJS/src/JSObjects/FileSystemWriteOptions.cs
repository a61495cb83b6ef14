/*
 * Write options with Type, Data, Position and Size, all nullable; Data is typed as a Union over
 * ArrayBuffer, TypedArray, DataView, Blob, string and byte[].
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class FileSystemWriteOptions
    {
        public string? Type { get; set; }
        public Union<ArrayBuffer, TypedArray, DataView, Blob, string, byte[]>? Data { get; set; }
        public long? Position { get; set; }
        public long? Size { get; set; }
    }
}
