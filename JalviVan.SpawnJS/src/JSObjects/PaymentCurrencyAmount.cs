/*
 * Holds a currency and a value, and both are strings, so the value is not stored as a
 * floating-point number.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class PaymentCurrencyAmount
    {
        public string? Currency { get; set; }
        public string? Value { get; set; }
    }
}
