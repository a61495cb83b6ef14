/*
 * Fragment stage: colour target sequence, shader module, entry point name, and a string-keyed
 * Constants dictionary of untyped values.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class GPUFragmentState
    {
        public IEnumerable<GPUColorTargetState>? Targets { get; set; }
        public GPUShaderModule? Module { get; set; }
        public string? EntryPoint { get; set; }
        public Dictionary<string, object>? Constants { get; set; }
    }
}
