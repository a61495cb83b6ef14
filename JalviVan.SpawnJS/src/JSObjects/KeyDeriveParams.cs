/*
 * Key derivation parameters holding one optional algorithm Name.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class KeyDeriveParams
    {
        public string? Name { get; set; }
    }
}
