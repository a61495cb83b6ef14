/*
 * Worklet node options: output channel counts as an int array, parameter values keyed by string,
 * and untyped processor options.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioWorkletNodeOptions
    {
        public int? NumberOfInputs { get; set; }
        public int? NumberOfOutputs { get; set; }
        public int[]? OutputChannelCount { get; set; }
        public Dictionary<string, double>? ParameterData { get; set; }
        public object? ProcessorOptions { get; set; }
    }
}
