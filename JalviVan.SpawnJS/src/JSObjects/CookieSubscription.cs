using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// A subscription to cookie change events.
    /// </summary>
    public partial class CookieSubscription
    {
        /// <summary>
        /// The name of the cookie to subscribe to.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string? Name { get; set; }
        /// <summary>
        /// The URL of the cookie scope to subscribe to.
        /// </summary>
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
        public string? Url { get; set; }
    }
}
