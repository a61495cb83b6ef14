/*
 * Key generation parameters holding one optional algorithm Name.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class KeyGenParams
    {
        public string? Name { get; set; }
    }
}
