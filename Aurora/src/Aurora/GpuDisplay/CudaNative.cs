/*
 * Declares P/Invoke bindings into the CUDA driver library for streams, events, GL buffer
 * registration, resource mapping and device-to-device copies, plus the flag and status values
 * passed to them. Every entry returns the driver's integer result code, where zero means success,
 * so callers check that code rather than catching exceptions. Handles come back through out
 * parameters.
 */
using System;
using System.Runtime.InteropServices;

namespace Aurora.GpuDisplay
{
    /// <summary>CUDA driver API entry points used by the CUDA/GL interop backend.</summary>
    internal static class CudaNative
    {
        /// <summary>
        /// The platform loader resolves this library at the first call of any entry point; if it
        /// cannot be found, that call throws DllNotFoundException instead of returning a code.
        /// </summary>
        private const string Library = "nvcuda";

        /// <summary>
        /// The driver returns this from cuEventQuery while work recorded before the event is still
        /// unfinished; it is a status to poll again, not a failure.
        /// </summary>
        public const int CUDA_ERROR_NOT_READY = 600;
        public const uint CU_STREAM_NON_BLOCKING = 0x1;
        public const uint CU_EVENT_DISABLE_TIMING = 0x2;
        public const uint CU_GRAPHICS_REGISTER_FLAGS_WRITE_DISCARD = 0x2;

        [DllImport(Library)] public static extern int cuStreamCreate(out IntPtr phStream, uint flags);
        [DllImport(Library)] public static extern int cuStreamSynchronize(IntPtr hStream);
        [DllImport(Library)] public static extern int cuStreamDestroy_v2(IntPtr hStream);
        [DllImport(Library)] public static extern int cuCtxSynchronize();
        [DllImport(Library)] public static extern int cuEventCreate(out IntPtr phEvent, uint flags);
        [DllImport(Library)] public static extern int cuEventRecord(IntPtr hEvent, IntPtr hStream);
        [DllImport(Library)] public static extern int cuEventQuery(IntPtr hEvent);
        [DllImport(Library)] public static extern int cuEventDestroy_v2(IntPtr hEvent);
        [DllImport(Library)] public static extern int cuGraphicsGLRegisterBuffer(out IntPtr pCudaResource, uint buffer, uint flags);
        [DllImport(Library)] public static extern int cuGraphicsUnregisterResource(IntPtr resource);
        /// <summary>
        /// count must match the number of handles in resources; the array is marshalled as a
        /// pointer to its first element.
        /// </summary>
        [DllImport(Library)] public static extern int cuGraphicsMapResources(uint count, IntPtr[] resources, IntPtr hStream);
        [DllImport(Library)] public static extern int cuGraphicsUnmapResources(uint count, IntPtr[] resources, IntPtr hStream);
        [DllImport(Library)] public static extern int cuGraphicsResourceGetMappedPointer_v2(out IntPtr pDevPtr, out IntPtr pSize, IntPtr resource);
        [DllImport(Library)] public static extern int cuMemcpyDtoD_v2(IntPtr dstDevice, IntPtr srcDevice, IntPtr byteCount);
        [DllImport(Library)] public static extern int cuMemcpyDtoDAsync_v2(IntPtr dstDevice, IntPtr srcDevice, IntPtr byteCount, IntPtr hStream);
    }
}
