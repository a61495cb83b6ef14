/*
 * Range bounds and precision for one shader numeric format.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class WebGLShaderPrecisionFormat
    {
        public int RangeMin { get; set; }
        public int RangeMax { get; set; }
        public int Precision { get; set; }
    }
}
