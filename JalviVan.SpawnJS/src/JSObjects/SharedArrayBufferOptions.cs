/*
 * Holds an optional maximum byte length as a 64-bit integer.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class SharedArrayBufferOptions
    {
        public long? MaxByteLength { get; set; }
    }
}
