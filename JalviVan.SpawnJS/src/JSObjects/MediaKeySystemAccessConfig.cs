/*
 * Holds one media-key system configuration as a property bag: lists of init data types and session
 * types, string policy fields, and arrays of audio and video capabilities.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaKeySystemAccessConfig
    {
        public List<string>? InitDataTypes { get; set; }
        public string? DistinctiveIdentifier { get; set; }
        public string? Label { get; set; }
        public string? PersistentState { get; set; }
        public List<string>? SessionTypes { get; set; }
        /// <summary>
        /// Audio and video capabilities are arrays of MediaKeyCapabilities, and a null array is a
        /// different value from an empty one.
        /// </summary>
        public MediaKeyCapabilities[]? AudioCapabilities { get; set; }
        public MediaKeyCapabilities[]? VideoCapabilities { get; set; }
    }
}
