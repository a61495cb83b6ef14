using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JalviVan.SpawnJS.JSObjects
{
    /// <summary>
    /// The options for the Response.Response(JSObject, ResponseOptions?) constructor
    /// </summary>
    [JSPoco]
    public partial class ResponseOptions
    {
        /// <summary>
        /// The status code for the response, e.g., 404.
        /// </summary>
        public int? Status { get; set; }

        /// <summary>
        /// The status message associated with the status code, e.g., "OK". _(This does not affect JavaScript's response.status !==
        /// 200 test, which checks if the response was successful: use response.ok for that.)_
        /// </summary>
        public string? StatusText { get; set; }

        /// <summary>
        /// Any headers you want to add to your response, contained within a Headers object or an object literal with String
        /// values.
        /// </summary>
        public Union<Dictionary<string, string>, Headers>? Headers { get; set; }
    }
}
