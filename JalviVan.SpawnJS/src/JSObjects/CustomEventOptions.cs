/*
 * Custom event options. Detail is an untyped object.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CustomEventOptions
    {
        public object? Detail { get; set; }
    }
}
