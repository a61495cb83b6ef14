/*
 * Notification query options holding one optional Tag string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GetNotificationsOptions
    {
        public string? Tag { get; set; }
    }
}
