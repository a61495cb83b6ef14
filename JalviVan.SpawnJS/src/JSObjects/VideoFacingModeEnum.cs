/*
 * A plain enum, so EnumConverter sends each member as a JS string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum VideoFacingModeEnum
    {
        User,
        Environment,
        Left,
        Right,
    }
}
