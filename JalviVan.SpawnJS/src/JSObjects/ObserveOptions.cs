using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// A dictionary containing values for the box and location properties of the options object.
    /// </summary>
    [JSPoco]
    public partial class ObserveOptions
    {
        /// <summary>
        /// A string specifying the box model used for the resize calculations. Must be one of
        /// the ResizeObserver module's ResizeObserverBoxOptions options: content-box (the default), border-box,
        /// or device-pixel-content-box.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string? Box { get; set; }
    }
}
