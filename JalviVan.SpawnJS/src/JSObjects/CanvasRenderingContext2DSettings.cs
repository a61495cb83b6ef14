/*
 * 2D context settings: three nullable flags and a ColorSpace string, each null until set.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class CanvasRenderingContext2DSettings
    {
        public bool? Alpha { get; set; }
        public bool? Desynchronized { get; set; }
        public bool? WillReadFrequently { get; set; }
        public string? ColorSpace { get; set; }
    }
}
