using System.Text.Json;
using JalviVan.SpawnJS.GeneratedCodecs;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/PaymentOptions
    /// </summary>
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_PaymentOptions), "" + nameof(PaymentOptions))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
    public partial class PaymentOptions 
    {
        // Enum types
        // No props of Enum type

        // Special types
        // No props of Special type

        // Nullable<SpawnJSObject> types
        public Nullable<bool> RequestPayerName { get; set; }
        /// <summary>
        /// Null leaves a flag out of the JS object so the browser default applies; false is sent
        /// explicitly.
        /// </summary>
        public Nullable<bool> RequestPayerEmail { get; set; }
        public Nullable<bool> RequestPayerPhone { get; set; }
        public Nullable<bool> RequestShipping { get; set; }
        /// <summary>
        /// Held as a plain string, so nothing checks the value here before it reaches the browser.
        /// </summary>
        public string? ShippingType { get; set; }

    }
}
