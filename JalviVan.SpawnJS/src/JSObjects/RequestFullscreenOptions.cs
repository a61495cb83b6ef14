/*
 * Holds the option for a fullscreen request, which is the NavigationUI string.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class RequestFullscreenOptions
    {
        public string? NavigationUI { get; set; }
    }
}
