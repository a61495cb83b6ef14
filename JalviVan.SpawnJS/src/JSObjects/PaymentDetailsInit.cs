/*
 * Holds payment details: an id, a total PaymentItem and an optional list of display items.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class PaymentDetailsInit
    {
        public string? Id { get; set; }
        public PaymentItem? Total { get; set; }
        public List<PaymentItem>? DisplayItems { get; set; }
    }
}
