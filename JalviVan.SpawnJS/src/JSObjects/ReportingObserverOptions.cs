using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// The ReportingObserverOptions dictionary is used to specify options for the observe() method of ReportingObserver.
    /// </summary>
    [JSPoco]
    public partial class ReportingObserverOptions
    {
        /// <summary>
        /// An array of strings representing the types of report to be collected by this observer.
        /// If this is not set, it produces Javascript undefined.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string[]? Types { get; set; }
        /// <summary>
        /// true to receive the last stored reports before observe was called;
        /// otherwise false. If this is not set, it produces Javascript undefined.
        /// </summary>
        public bool? Buffered { get; set; }
    }
}
