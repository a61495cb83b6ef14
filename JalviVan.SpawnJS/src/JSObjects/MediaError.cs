/*
 * Media error with an int Code, 0 by default, and an optional Message.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class MediaError
    {
        public int Code { get; set; }
        public string? Message { get; set; }
    }
}
