/*
 * Holds PBKDF2 parameters: the hash name, a salt buffer, the iteration count and the algorithm
 * name; Iterations is 0 until it is set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class Pbkdf2Params
    {
        public string? Hash { get; set; }
        public Union<ArrayBuffer, TypedArray, DataView, byte[]>? Salt { get; set; }
        public int Iterations { get; set; }
        public string? Name { get; set; }
    }
}
