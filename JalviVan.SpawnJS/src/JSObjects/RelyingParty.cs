/*
 * Holds a relying party's id string and name string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RelyingParty
    {
        public string? Id { get; set; }
        public string? Name { get; set; }
    }
}
