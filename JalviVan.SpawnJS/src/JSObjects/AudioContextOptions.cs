/*
 * Audio context options. SinkId is an untyped object, so the type accepts any value.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class AudioContextOptions
    {
        public float? SampleRate { get; set; }
        public string? LatencyHint { get; set; }
        public object? SinkId { get; set; }
    }
}
