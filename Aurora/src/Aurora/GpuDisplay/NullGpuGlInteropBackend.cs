/*
 * Serves as an interop backend that reports itself available but declines every interop step.
 * Priming, PrepareForDraw and CopyToBackBuffer all return false, and the last two record the
 * fallback on the buffer set, so display data keeps travelling through CPU uploads.
 */
namespace Aurora.GpuDisplay
{
    /// <summary>
    /// Interop backend that never maps compute buffers into OpenGL; the
    /// CPU upload path stays in use.
    /// </summary>
    internal sealed class NullGpuGlInteropBackend : IGpuGlInteropBackend
    {
        public string BackendName => "CPU Upload Fallback";

        public void Initialize(GpuDisplayBufferSet bufferSet)
        {
            bufferSet?.RecordBackendSelected(BackendName);
            bufferSet?.RecordInteropInfo("CPU upload fallback initialized");
        }

        public bool IsAvailable => true;
        public bool SupportsZeroCopyInterop => false;
        /// <summary>
        /// Returning false tells callers that no interop targets were prepared.
        /// </summary>
        public bool PrimeInteropResources(GpuDisplayBufferSet bufferSet) => false;

        public bool PrepareForDraw(GpuDisplayBufferSet bufferSet)
        {
            bufferSet?.RecordBackendSelected(BackendName);
            bufferSet?.RecordInteropFallback(BackendName, "CPU upload fallback in use");
            return false;
        }

        public void NotifyComputeReady(GpuDisplayBufferSet bufferSet) { }

        public bool CopyToBackBuffer(GpuDisplayBufferSet bufferSet)
        {
            bufferSet?.RecordBackendSelected(BackendName);
            bufferSet?.RecordInteropFallback(BackendName, "CPU upload fallback in use");
            return false;
        }

        public void Release(GpuDisplayBufferSet bufferSet) { }
    }
}
