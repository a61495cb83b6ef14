/*
 * Gives two choices, Include or Exclude, for the system-audio preference.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum SystemAudioPreferenceEnum
    {
        Include,
        Exclude,
    }
}
