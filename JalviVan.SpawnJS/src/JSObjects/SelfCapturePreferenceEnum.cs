/*
 * Gives two choices, Include or Exclude, for the self-capture preference.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum SelfCapturePreferenceEnum
    {
        Include,
        Exclude,
    }
}
