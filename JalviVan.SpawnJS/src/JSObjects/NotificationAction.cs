/*
 * Describes one notification action by its action name, its title and an icon string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class NotificationAction
    {
        public string? Action { get; set; }
        public string? Title { get; set; }
        public string? Icon { get; set; }
    }
}
