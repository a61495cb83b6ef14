/*
 * Device descriptor: default queue, label, a list of required feature names, and RequiredLimits as
 * an untyped object.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUDeviceDescriptor
    {
        public GPUQueue? DefaultQueue { get; set; }
        public string? Label { get; set; }
        public List<string>? RequiredFeatures { get; set; }
        public object? RequiredLimits { get; set; }
    }
}
