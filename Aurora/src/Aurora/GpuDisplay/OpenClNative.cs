/*
 * Declares the OpenCL functions that the OpenCL/GL interop path calls. They wrap a GL buffer
 * object as an OpenCL memory object, acquire and release GL objects on a command queue around
 * device work, copy between buffers, wait for the queue to drain, and release memory objects.
 */
using System;
using System.Runtime.InteropServices;

namespace Aurora.GpuDisplay
{
    /// <summary>OpenCL entry points (with cl_khr_gl_sharing) used by the OpenCL/GL interop backend.</summary>
    internal static class OpenClNative
    {
        private const string Library = "OpenCL";

        [DllImport(Library)] public static extern IntPtr clCreateFromGLBuffer(IntPtr context, ulong flags, uint bufobj, out int errcodeRet);
        [DllImport(Library)] public static extern int clReleaseMemObject(IntPtr memobj);
        /// <summary>
        /// Under cl_khr_gl_sharing, a GL-shared object must be acquired before OpenCL uses it and
        /// released again before GL draws from it.
        /// </summary>
        [DllImport(Library)] public static extern int clEnqueueAcquireGLObjects(IntPtr commandQueue, uint numObjects, IntPtr[] memObjects, uint numEventsInWaitList, IntPtr eventWaitList, IntPtr evt);
        [DllImport(Library)] public static extern int clEnqueueReleaseGLObjects(IntPtr commandQueue, uint numObjects, IntPtr[] memObjects, uint numEventsInWaitList, IntPtr eventWaitList, IntPtr evt);
        [DllImport(Library)] public static extern int clEnqueueCopyBuffer(IntPtr commandQueue, IntPtr srcBuffer, IntPtr dstBuffer, IntPtr srcOffset, IntPtr dstOffset, IntPtr cb, uint numEventsInWaitList, IntPtr eventWaitList, IntPtr evt);
        [DllImport(Library)] public static extern int clFinish(IntPtr commandQueue);
    }
}
