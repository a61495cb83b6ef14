namespace JalroLia.Core.Gpu
{
    /// <summary>
    /// Rechenmodus für die GPU-Kernel:
    /// CPU parallel oder GPU.
    /// </summary>
    public enum RechenModus { CpuParallel, Gpu }
}
