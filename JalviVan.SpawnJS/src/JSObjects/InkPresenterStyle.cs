/*
 * Ink presenter style with a Color string and a nullable float Diameter.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class InkPresenterStyle
    {
        public string? Color { get; set; }
        public float? Diameter { get; set; }
    }
}
