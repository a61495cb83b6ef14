/*
 * Describes one payment line: a label, a currency amount, and a Pending flag that is false when
 * not set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class PaymentItem
    {
        public string? Label { get; set; }
        public PaymentCurrencyAmount? Amount { get; set; }
        public bool Pending { get; set; }
    }
}
