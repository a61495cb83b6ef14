using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// Contains options for obtaining a reader for a certain ReadableStream.
    /// </summary>
    [JSPoco]
    public partial class ReadableStreamGetReaderOptions
    {
        /// <summary>
        /// The type of reader to return. May be either default or byob (case-sensitive).
        /// If this property is omitted (undefined) a default reader is returned.
        /// For byte streams a reader, which has methods for reading byte chunks into provided buffers, can be returned by setting this property to byob.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string? Mode { get; set; }
    }
}
