/*
 * Holds the options for showing a notification: an actions array, text and image strings, a data
 * object, flags, a timestamp and a vibration pattern.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class ShowNotificationsOptions
    {
        public ShowNotificationsOptionAction[]? Actions { get; set; }
        public string? Badge { get; set; }
        public string? Body { get; set; }
        public object? Data { get; set; }
        public string? Dir { get; set; }
        public string? Icon { get; set; }
        public string? Image { get; set; }
        public string? Lang { get; set; }
        public bool? Renotify { get; set; }
        public bool? RequireInteraction { get; set; }
        public bool? Silent { get; set; }
        public string? Tag { get; set; }
        /// <summary>
        /// Timestamp is a plain double and Vibrate is a double array here, while
        /// NotificationOptions uses EpochDateTime and a string for these.
        /// </summary>
        public double? Timestamp { get; set; }
        public double[]? Vibrate { get; set; }
    }
}
