/*
 * A hash algorithm name, with the hash value given as bytes, a buffer, a typed array or a view.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class WebTransportHash
    {
        public string? Algorithm { get; set; }
        public Union<byte[], ArrayBuffer, TypedArray, DataView>? Value { get; set; }
    }
}
