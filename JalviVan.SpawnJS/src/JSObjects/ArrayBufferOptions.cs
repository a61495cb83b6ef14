/*
 * ArrayBuffer options. MaxByteLength is a long and may stay null.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ArrayBufferOptions
    {
        public long? MaxByteLength { get; set; }
    }
}
