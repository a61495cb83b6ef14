/*
 * Error messages for each part of an address, held as one nullable string per part. A null field
 * carries no message for that part.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AddressErrors
    {
        public string? AddressLine { get; set; }
        public string? City { get; set; }
        public string? Country { get; set; }
        public string? DependentLocality { get; set; }
        public string? Organization { get; set; }
        public string? Phone { get; set; }
        public string? PostalCode { get; set; }
        public string? Recipient { get; set; }
        public string? Region { get; set; }
        public string? SortingCode { get; set; }
    }
}
