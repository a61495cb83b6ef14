/*
 * Gives two choices, Include or Exclude, for the surface-switching preference.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum SurfaceSwitchingPreferenceEnum
    {
        Include,
        Exclude,
    }
}
