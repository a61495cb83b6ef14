/*
 * HKDF parameters: hash and algorithm names as strings, with Salt and Info each typed as a Union
 * over ArrayBuffer, TypedArray, DataView and byte[].
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class HkdfParams
    {
        public string? Hash { get; set; }
        public Union<ArrayBuffer, TypedArray, DataView, byte[]>? Salt { get; set; }
        public Union<ArrayBuffer, TypedArray, DataView, byte[]>? Info { get; set; }
        public string? Name { get; set; }
    }
}
