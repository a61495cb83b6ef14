namespace Aurora.GpuDisplay
{
    /// <summary>
    /// A way of moving the compute buffers of a <see cref="GpuDisplayBufferSet"/> into the OpenGL
    /// buffers the viewport draws from (CUDA/GL or OpenCL/GL interop, or none).
    /// </summary>
    internal interface IGpuGlInteropBackend
    {
        string BackendName { get; }
        bool IsAvailable { get; }
        bool SupportsZeroCopyInterop { get; }
        void Initialize(GpuDisplayBufferSet bufferSet);
        bool PrimeInteropResources(GpuDisplayBufferSet bufferSet);
        bool PrepareForDraw(GpuDisplayBufferSet bufferSet);
        void NotifyComputeReady(GpuDisplayBufferSet bufferSet);
        bool CopyToBackBuffer(GpuDisplayBufferSet bufferSet);
        void Release(GpuDisplayBufferSet bufferSet);
    }
}
