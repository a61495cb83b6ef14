/*
 * Holds error strings for the payer's email, name and phone.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class PayerErrors
    {
        public string? Email { get; set; }
        public string? Name { get; set; }
        public string? Phone { get; set; }
    }
}
