/*
 * Collects the options for a notification: text direction, language, text, icon and image strings,
 * attached data, behaviour flags, action entries and a timestamp.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class NotificationOptions
    {
        /// <summary>
        /// Dir wraps NotificationDirection in EnumString, while the other text options stay plain
        /// strings.
        /// </summary>
        public EnumString<NotificationDirection>? Dir { get; set; }
        public string? Lang { get; set; }
        public string? Badge { get; set; }
        public string? Body { get; set; }
        public string? Tag { get; set; }
        public string? Icon { get; set; }
        public string? Image { get; set; }
        /// <summary>
        /// Data is typed as object, so a value of any type can be attached.
        /// </summary>
        public object? Data { get; set; }
        public string? Vibrate { get; set; }
        public bool? Remotify { get; set; }
        public bool? RequireInteraction { get; set; }
        public List<NotificationAction>? Actions { get; set; }
        public bool? Silent { get; set; }
        public EpochDateTime? Timestamp { get; set; }
    }
}
