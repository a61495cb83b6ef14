/*
 * Describes one media session action by its name, with an optional seek offset, seek time and
 * fast-seek flag.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaSessionActionDetails
    {
        public string? Action { get; set; }
        public double? SeekOffset { get; set; }
        public double? SeekTime { get; set; }
        public bool? FastSeek { get; set; }
    }
}
