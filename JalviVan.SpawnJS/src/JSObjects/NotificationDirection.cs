/*
 * Lists three text direction values for a notification: Auto, Ltr and Rtl.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum NotificationDirection
    {
        Auto,
        Ltr,
        Rtl,
    }
}
