/*
 * Holds the settings for a fetch call. Every member is nullable, so null can stand for "not set".
 * Headers maps header names to values, and Signal carries an AbortSignal.
 */
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS
{
    [JSPoco]
    public partial class FetchOptions
    {
        public string? Method { get; set; }
        public object? Body { get; set; }
        public string? Mode { get; set; }
        public string? Credentials { get; set; }
        public string? Cache { get; set; }
        public string? Redirect { get; set; }
        public string? Referrer { get; set; }
        public string? ReferrerPolicy { get; set; }
        public string? Integrity { get; set; }
        public bool? Keepalive { get; set; }
        public AbortSignal? Signal { get; set; }
        public string? Priority { get; set; }
        public Dictionary<string, string>? Headers { get; set; }
    }
}
