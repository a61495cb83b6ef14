/*
 * Haptic effect parameters: duration, start delay, strong magnitude and weak magnitude, all
 * non-nullable doubles that default to 0.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    [JSPoco]
    public partial class HapticEffectParams
    {
        public double Duration { get; set; }
        public double StartDelay { get; set; }
        public double StrongMagnitude { get; set; }
        public double WeakMagnitude { get; set; }
    }
}
