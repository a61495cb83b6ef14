/*
 * Lists the waveform choices for an oscillator: four fixed shapes and Custom.
 */
namespace JalviVan.SpawnJS.JSObjects
{
    public enum OscillatorType
    {
        Sine,
        Square,
        Sawtooth,
        Triangle,
        Custom,
    }
}
