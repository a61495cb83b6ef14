using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// Options used to configure a request.
    /// </summary>
    [JSPoco]
    public partial class RequestOptions
    {
        /// <summary>
        /// A string indicating the method to use for the request. This defaults to GET.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string? Method { get; set; }
        /// <summary>
        /// A Headers object, an object literal, or an array of two-item (key/value) arrays to set request's headers.
        /// </summary>
        public Headers? Headers { get; set; }
        /// <summary>
        /// A Blob, BufferSource, FormData, URLSearchParams, USVString, or ReadableStream
        /// object to set request's body.
        /// </summary>
        public Union<Blob, ArrayBuffer, TypedArray, DataView, FormData, URLSearchParams, string, ReadableStream, byte[]>? Body { get; set; }
        /// <summary>
        /// A string to indicate whether the request will use CORS, or will be restricted to
        /// same-origin URLs. Sets request's mode.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string? Mode { get; set; }
        /// <summary>
        /// A string indicating whether user credentials should be included in the request, or
        /// whether they should only be included if the request is a same-origin request. Sets
        /// request's credentials.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string? Credentials { get; set; }
        /// <summary>
        /// A string indicating how the request will interact with the browser's cache. Sets
        /// request's cache.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string? Cache { get; set; }
        /// <summary>
        /// A string indicating how redirects for the request will be handled during fetching. A request will follow redirects by default. Sets request's redirect.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string? Redirect { get; set; }
        /// <summary>
        /// The referrer of the request. This can be an empty string, about:client, or a URL. The
        /// default is about:client. Sets request's referrer.
        /// </summary>
        public string? Referrer { get; set; }
        /// <summary>
        /// A referrer policy indicating at what circumstances a referrer will be sent. Sets
        /// request's referrer policy.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string? ReferrerPolicy { get; set; }
        /// <summary>
        /// Content using SRI. Sets request's integrity metadata.
        /// </summary>
        public string? Integrity { get; set; }
        /// <summary>
        /// A boolean to set request's keepalive. It is supposed to indicate whether the request
        /// will outlive the document (hence the naming), but this has not been adopted.
        /// </summary>
        public bool? KeepAlive { get; set; }
        /// <summary>
        /// An AbortSignal that is used to communicate abortion of the desired fetch. Sets
        /// request's signal.
        /// </summary>
        public AbortSignal? Signal { get; set; }
        /// <summary>
        /// A string indicating the priority to use for the request. Sets request's priority.
        /// </summary>
        [JsonConverter(typeof(AllowStringOrNumberToEnumJsonConverter))]
        public string? Priority { get; set; }
    }
}
