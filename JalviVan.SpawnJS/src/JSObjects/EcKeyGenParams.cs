/*
 * EC key generation parameters: a curve name and an algorithm name.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class EcKeyGenParams
    {
        public string? NamedCurve { get; set; }
        public string? Name { get; set; }
    }
}
