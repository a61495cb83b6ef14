/*
 * Options for creating a WebGL context: nine nullable flags, such as antialias, depth and stencil,
 * and a power preference string, so every setting is optional.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class WebGLContextAttributes
    {
        public bool? Alpha { get; set; }
        public bool? Desynchronized { get; set; }
        public bool? Antialias { get; set; }
        public bool? Depth { get; set; }
        public bool? FailIfMajorPerformanceCaveat { get; set; }
        public string? PowerPreference { get; set; }
        public bool? PremultipliedAlpha { get; set; }
        public bool? PreserveDrawingBuffer { get; set; }
        public bool? Stencil { get; set; }
        public bool? XrCompatible { get; set; }
    }
}
