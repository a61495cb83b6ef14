/*
 * Gives two choices, Include or Exclude, for monitor-type surfaces.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum MonitorTypeSurfacesEnum
    {
        Include,
        Exclude,
    }
}
