/*
 * The name, size and numeric type of an active WebGL uniform or attribute.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class WebGLActiveInfo
    {
        public string? Name { get; set; }
        public int Size { get; set; }
        public int Type { get; set; }
    }
}
