/*
 * JSON Web Key fields, all nullable, on a JSPoco class.
 */
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class JWK
    {
        /// <summary>
        /// JsonPropertyName makes System.Text.Json use kty, key_ops and kid for KeyType, KeyOps and
        /// KId; the other properties follow the serializer's naming policy.
        /// </summary>
        [JsonPropertyName("kty")]
        public string? KeyType { get; set; }
        public string? Use { get; set; }
        [JsonPropertyName("key_ops")]
        public string[]? KeyOps { get; set; }
        public string? Alg { get; set; }
        [JsonPropertyName("kid")]
        public string? KId { get; set; }
        public string? X5u { get; set; }
        public string[]? X5c { get; set; }
        public string[]? X5t { get; set; }
    }
}
