using JalviVan.SpawnJS.GeneratedCodecs;
using System.Text.Json;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// https://developer.mozilla.org/en-US/docs/Web/API/PaymentValidationErrors
    /// </summary>
    [JSCodec(typeof(Codec_JalviVan_SpawnJS_JSObjects_PaymentValidationErrors), "" + nameof(PaymentValidationErrors))]
    [JSIgnoreGlobalMembersAttribute]
    [JSIgnore]
    public partial class PaymentValidationErrors 
    {
        // Enum types
        // No props of Enum type

        // Special types
        // No props of Special type

        // Nullable<SpawnJSObject> types
        public string? Error { get; set; }
        /// <summary>
        /// Null omits the nested member; a set one becomes a nested plain object under the
        /// camel-case name.
        /// </summary>
        public PayerErrors? Payer { get; set; }
        public AddressErrors? ShippingAddress { get; set; }

    }
}
