/*
 * Adapter request options: feature level and power preference strings, plus nullable
 * fallback-adapter and XR-compatibility flags.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPURequestAdapterOptions
    {
        public string? FeatureLevel { get; set; }
        public string? PowerPreference { get; set; }
        public bool? ForceFallbackAdapter { get; set; }
        public bool? XrCompatible { get; set; }
    }
}
