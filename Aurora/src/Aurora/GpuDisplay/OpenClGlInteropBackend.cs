/*
 * Copies positions, normals and colors from device buffers into OpenGL vertex buffers through
 * OpenCL/GL shared memory objects, and keeps one set of those shared handles per buffer set and
 * slot. PrimeInteropResources creates or rebuilds the handles for slots 0 and 1. CopyToBackBuffer
 * only looks up the cached handles, so priming must run first with the same VBO names or the copy
 * falls back. A copy reserves a write slot, acquires the shared objects, enqueues three copies,
 * waits, releases them, then publishes or returns the slot. PrepareForDraw attaches the published
 * front buffer, and Release frees a buffer set's handles.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Aurora.GpuDisplay
{
    internal sealed class OpenClGlInteropBackend : IGpuGlInteropBackend
    {
        public string BackendName => "OpenCL/OpenGL Interop";
        /// <summary>
        /// Always reports available; whether the accelerator really is OpenCL is checked later, in
        /// PrimeInteropResources and CopyToBackBuffer.
        /// </summary>
        public bool IsAvailable => true;
        public bool SupportsZeroCopyInterop => true;

        // Cache CL <-> GL buffer registrations per (bufferSet, slotIndex)
        private readonly Dictionary<Tuple<GpuDisplayBufferSet, int>, ResourceTriplet> _resources =
            new Dictionary<Tuple<GpuDisplayBufferSet, int>, ResourceTriplet>();

        /// <summary>
        /// Only records the backend name; no OpenCL objects are created until PrimeInteropResources
        /// runs.
        /// </summary>
        public void Initialize(GpuDisplayBufferSet bufferSet)
        {
            bufferSet?.RecordBackendSelected(BackendName);
        }

        /// <summary>
        /// Returns true only when both slots end up with all three shared handles non-zero. For
        /// example, if slot 0 is complete but slot 1's color handle fails to create, the result is
        /// false, while slot 0's handles stay cached for later copies.
        /// </summary>
        public bool PrimeInteropResources(GpuDisplayBufferSet bufferSet)
        {
            if (bufferSet == null || bufferSet.Stream == null)
                return false;

            bufferSet.RecordBackendSelected(BackendName);

            object sourceAccelerator = bufferSet.SourceAccelerator;
            // The accelerator's OpenCL nature is inferred from its runtime type name, so any other
            // accelerator type makes priming return false without touching the cache.
            bool isOpenClBackend =
                InteropReflection.TypeNameContains(sourceAccelerator, "OpenCL") ||
                InteropReflection.TypeNameContains(sourceAccelerator, "CLAccelerator");
            if (!isOpenClBackend)
                return false;

            IntPtr context = InteropReflection.GetOpenClContext(sourceAccelerator);
            // A zero context means no shared objects can be created, so priming stops before any
            // slot is registered.
            if (context == IntPtr.Zero)
            {
                bufferSet.AppendDebugTrace("OpenCL prime fail context=0");
                return false;
            }

            if (!bufferSet.HasInteropBufferTargets)
                return false;

            bool allReady = true;
            // Two slots are registered, matching the two buffers the copy path alternates between.
            for (int slot = 0; slot < 2; slot++)
            {
                // A slot whose GL buffers cannot be fetched marks the result false, but the loop
                // continues so the other slot can still be registered.
                if (!bufferSet.TryGetInteropSlotBuffers(slot, out var vertexVbo, out var normalVbo, out var colorVbo))
                {
                    allReady = false;
                    continue;
                }

                // May create, keep or rebuild CL handles; a creation failure leaves a zero handle,
                // which the check below treats as not ready.
                var resources = EnsureResources(bufferSet, slot, context, vertexVbo, normalVbo, colorVbo);
                bool slotReady = resources != null &&
                                 resources.VertexMem != IntPtr.Zero &&
                                 resources.NormalMem != IntPtr.Zero &&
                                 resources.ColorMem != IntPtr.Zero;
                allReady &= slotReady;
            }

            return allReady;
        }

        /// <summary>
        /// Does no OpenCL work; it succeeds only once interop targets exist and at least one frame
        /// has been published by CopyToBackBuffer.
        /// </summary>
        public bool PrepareForDraw(GpuDisplayBufferSet bufferSet)
        {
            if (bufferSet == null || bufferSet.Stream == null)
                return false;

            bufferSet.RecordBackendSelected(BackendName);

            if (!bufferSet.HasInteropBufferTargets || !bufferSet.HasPublishedInteropFrame)
            {
                bufferSet.RecordInteropInfo("Interop buffers pending publish");
                return false;
            }

            bufferSet.AttachFrontBufferForDraw();
            bufferSet.RecordInteropSuccess(BackendName, "OpenCL/GL front buffer ready");
            return true;
        }

        public void NotifyComputeReady(GpuDisplayBufferSet bufferSet)
        {
        }

        /// <summary>
        /// Reserves a write slot, copies the three device streams into that slot's GL buffers
        /// through the cached shared handles, and publishes the slot only if every copy was
        /// enqueued and finished. Returns false on any resolution, registration, acquire or copy
        /// failure.
        /// </summary>
        public bool CopyToBackBuffer(GpuDisplayBufferSet bufferSet)
        {
            if (bufferSet == null || !bufferSet.HasDeviceSourceBuffers || bufferSet.Stream == null)
                return false;

            bufferSet.RecordBackendSelected(BackendName);
            bufferSet.RecordInteropAttempt(BackendName, "OpenCL/GL async copy");

            // On success this yields the slot to fill plus a commit token that is passed back to
            // CompleteInteropWrite when publishing or returning the slot.
            if (!bufferSet.TryBeginInteropWrite(
                    out int writeSlot,
                    out uint vertexVbo, out uint normalVbo, out uint colorVbo,
                    out long commitToken))
            {
                bufferSet.RecordInteropFallback(BackendName, "Interop back buffer unavailable", null);
                return false;
            }

            bool completedOk = false;

            try
            {
                object sourceAccelerator = bufferSet.SourceAccelerator;
                bool isOpenClBackend =
                    InteropReflection.TypeNameContains(sourceAccelerator, "OpenCL") ||
                    InteropReflection.TypeNameContains(sourceAccelerator, "CLAccelerator");

                if (!isOpenClBackend)
                {
                    bufferSet.RecordInteropFallback(BackendName, "Accelerator is not OpenCL", null);
                    return false;
                }

                IntPtr context = InteropReflection.GetOpenClContext(sourceAccelerator);
                IntPtr queue = InteropReflection.GetOpenClCommandQueue(sourceAccelerator);
                // Native handles of the source device buffers; a zero for any of them, the context
                // or the queue aborts the copy.
                IntPtr srcPos = InteropReflection.GetNativePtr(bufferSet.DevicePositionsBuffer);
                IntPtr srcNor = InteropReflection.GetNativePtr(bufferSet.DeviceNormalsBuffer);
                IntPtr srcCol = InteropReflection.GetNativePtr(bufferSet.DeviceColorsBuffer);

                if (context == IntPtr.Zero || queue == IntPtr.Zero ||
                    srcPos == IntPtr.Zero || srcNor == IntPtr.Zero || srcCol == IntPtr.Zero)
                {
                    bufferSet.RecordInteropFallback(BackendName,
                        "Failed to resolve OpenCL context, queue, or source buffers", null);
                    return false;
                }

                double prepareToVboMs = 0d;
                double enqueueCopyMs = 0d;
                double finishMs = 0d;
                double releaseMs = 0d;
                long bytesCopied = 0L;

                var sw = Stopwatch.StartNew();

                // Lookup only; nothing is created here, so a missing or stale registration returns
                // the slot unpublished and falls back.
                var resources = GetRegisteredResources(bufferSet, writeSlot, vertexVbo, normalVbo, colorVbo);
                if (resources == null ||
                    resources.VertexMem == IntPtr.Zero ||
                    resources.NormalMem == IntPtr.Zero ||
                    resources.ColorMem == IntPtr.Zero)
                {
                    bufferSet.CompleteInteropWrite(writeSlot, commitToken, false);
                    bufferSet.RecordInteropFallback(BackendName,
                        "OpenCL GL shared buffers not registered on GL thread", null);
                    return false;
                }

                // The same array, in the same order, is used for both acquire and release, so the
                // three objects are always acquired and released together.
                IntPtr[] sharedMems =
                {
                    resources.VertexMem,
                    resources.NormalMem,
                    resources.ColorMem
                };

                var swSub = Stopwatch.StartNew();
                // OpenCL may not touch GL-shared buffers until they are acquired on this queue; a
                // nonzero error stops before any copy is enqueued.
                int acquireError = OpenClNative.clEnqueueAcquireGLObjects(
                    queue,
                    (uint)sharedMems.Length,
                    sharedMems,
                    0u,
                    IntPtr.Zero,
                    IntPtr.Zero);

                if (acquireError != 0)
                {
                    bufferSet.RecordInteropFallback(BackendName, "clEnqueueAcquireGLObjects failed", null);
                    return false;
                }

                swSub.Stop();
                prepareToVboMs = swSub.Elapsed.TotalMilliseconds;

                try
                {
                    // Sizes come from float counts; for example 3,000 position floats give 3,000 ×
                    // 4 = 12,000 bytes. The total is summed as long so that adding the three int
                    // sizes cannot overflow.
                    int posBytes = bufferSet.Counts.PositionFloatCount * sizeof(float);
                    int norBytes = bufferSet.Counts.NormalFloatCount * sizeof(float);
                    int colBytes = bufferSet.Counts.ColorFloatCount * sizeof(float);
                    bytesCopied = (long)posBytes + norBytes + colBytes;

                    swSub.Restart();
                    // The && chain short-circuits: if the position copy fails, the normal and
                    // color copies are never enqueued. All copies start at offset zero in both
                    // source and destination.
                    completedOk =
                        OpenClNative.clEnqueueCopyBuffer(queue, srcPos, resources.VertexMem,
                            IntPtr.Zero, IntPtr.Zero, new IntPtr(posBytes),
                            0u, IntPtr.Zero, IntPtr.Zero) == 0 &&
                        OpenClNative.clEnqueueCopyBuffer(queue, srcNor, resources.NormalMem,
                            IntPtr.Zero, IntPtr.Zero, new IntPtr(norBytes),
                            0u, IntPtr.Zero, IntPtr.Zero) == 0 &&
                        OpenClNative.clEnqueueCopyBuffer(queue, srcCol, resources.ColorMem,
                            IntPtr.Zero, IntPtr.Zero, new IntPtr(colBytes),
                            0u, IntPtr.Zero, IntPtr.Zero) == 0;
                    swSub.Stop();
                    enqueueCopyMs = swSub.Elapsed.TotalMilliseconds;

                    if (completedOk)
                    {
                        swSub.Restart();
                        // Waits for the enqueued copies so finishMs measures their completion;
                        // skipped when any enqueue failed.
                        OpenClNative.clFinish(queue);
                        swSub.Stop();
                        finishMs = swSub.Elapsed.TotalMilliseconds;
                    }
                }
                finally
                {
                    // Runs even if a copy throws, so the GL objects are always handed back after a
                    // successful acquire. The following clFinish waits until the release has
                    // completed before GL draws from the buffers.
                    swSub.Restart();
                    OpenClNative.clEnqueueReleaseGLObjects(
                        queue,
                        (uint)sharedMems.Length,
                        sharedMems,
                        0u,
                        IntPtr.Zero,
                        IntPtr.Zero);
                    OpenClNative.clFinish(queue);
                    swSub.Stop();
                    releaseMs = swSub.Elapsed.TotalMilliseconds;
                }
                
                sw.Stop();
                // prepareToVboMs holds the acquire time; the total also covers the handle lookup
                // and the bookkeeping between phases.
                bufferSet.RecordPrepareTiming(
                    sw.Elapsed.TotalMilliseconds,
                    prepareToVboMs,
                    enqueueCopyMs,
                    finishMs,
                    releaseMs,
                    bytesCopied);

                // Only a fully successful copy publishes the slot, so PrepareForDraw never sees a
                // partly written frame.
                if (completedOk)
                {
                    // Publish this write slot as the newest completed frame.
                    bufferSet.CompleteInteropWrite(writeSlot, commitToken, true);
                    bufferSet.RecordInteropSuccess(
                        BackendName,
                        $"OpenCL/GL async copy complete -> buffer {writeSlot}");
                }
                else
                {
                    // Hand the write slot back without publishing.
                    bufferSet.CompleteInteropWrite(writeSlot, commitToken, false);
                    bufferSet.RecordInteropFallback(BackendName, "OpenCL shared-buffer copy failed", null);
                }

                return completedOk;
            }
            catch (Exception ex)
            {
                // Hands the reserved slot back unpublished so a thrown exception does not leave it
                // held.
                bufferSet.CompleteInteropWrite(writeSlot, commitToken, false);
                bufferSet.RecordInteropFallback(BackendName, "OpenCL/GL interop exception", ex);
                return false;
            }
        }

        /// <summary>
        /// Frees every cached handle registered for this buffer set, across all slots, and drops
        /// the entries so a later prime starts fresh.
        /// </summary>
        public void Release(GpuDisplayBufferSet bufferSet)
        {
            if (bufferSet == null)
                return;

            // Keys are gathered first because removing from a Dictionary while enumerating it
            // throws.
            var keysToRemove = new List<Tuple<GpuDisplayBufferSet, int>>();
            foreach (var kvp in _resources)
            {
                // Matches by reference, so a different buffer set instance never loses handles
                // here.
                if (ReferenceEquals(kvp.Key.Item1, bufferSet))
                    keysToRemove.Add(kvp.Key);
            }

            foreach (var key in keysToRemove)
            {
                var res = _resources[key];
                TryRelease(res.VertexMem);
                TryRelease(res.NormalMem);
                TryRelease(res.ColorMem);
                _resources.Remove(key);
            }
        }

        /// <summary>
        /// Returns the cached handles only if all three VBO names still match the ones they were
        /// created from; otherwise returns null so the caller falls back instead of copying into
        /// replaced buffers.
        /// </summary>
        private ResourceTriplet GetRegisteredResources(
            GpuDisplayBufferSet bufferSet,
            int slotIndex,
            uint vertexVbo,
            uint normalVbo,
            uint colorVbo)
        {
            var bufferKey = Tuple.Create(bufferSet, slotIndex);
            if (!_resources.TryGetValue(bufferKey, out var resources))
                return null;

            // Registrations whose VBO handles no longer match are not rebuilt here.
            if (resources.VertexVbo != vertexVbo ||
                resources.NormalVbo != normalVbo ||
                resources.ColorVbo != colorVbo)
            {
                return null;
            }

            return resources;
        }

        // Registers / rebuilds the CL-side handles for one buffer slot.
        private ResourceTriplet EnsureResources(
            GpuDisplayBufferSet bufferSet,
            int slotIndex,
            IntPtr context,
            uint vertexVbo,
            uint normalVbo,
            uint colorVbo)
        {
            // The first call for a (bufferSet, slot) pair adds an empty entry whose fields are all
            // zero, so every stream below is created.
            var bufferKey = Tuple.Create(bufferSet, slotIndex);
            if (!_resources.TryGetValue(bufferKey, out var resources))
            {
                resources = new ResourceTriplet();
                _resources.Add(bufferKey, resources);
            }

            // Each stream is rebuilt on its own when its VBO name changed or a previous creation
            // left a zero handle. The old handle is released first, so at most one CL handle per
            // stream is held.
            if (resources.VertexVbo != vertexVbo || resources.VertexMem == IntPtr.Zero)
            {
                TryRelease(resources.VertexMem);
                resources.VertexMem = CreateFromGlBuffer(context, vertexVbo);
                resources.VertexVbo = vertexVbo;
            }

            if (resources.NormalVbo != normalVbo || resources.NormalMem == IntPtr.Zero)
            {
                TryRelease(resources.NormalMem);
                resources.NormalMem = CreateFromGlBuffer(context, normalVbo);
                resources.NormalVbo = normalVbo;
            }

            if (resources.ColorVbo != colorVbo || resources.ColorMem == IntPtr.Zero)
            {
                TryRelease(resources.ColorMem);
                resources.ColorMem = CreateFromGlBuffer(context, colorVbo);
                resources.ColorVbo = colorVbo;
            }

            return resources;
        }

        /// <summary>
        /// Wraps a GL buffer name in a CL memory object. A zero context or buffer name 0, which GL
        /// reserves for no buffer, yields zero without calling OpenCL.
        /// </summary>
        private static IntPtr CreateFromGlBuffer(IntPtr context, uint vbo)
        {
            if (context == IntPtr.Zero || vbo == 0)
                return IntPtr.Zero;

            int err;
            var mem = OpenClNative.clCreateFromGLBuffer(
                context,
                1L,
                vbo,
                out err);

            // The error code is discarded; callers only see a zero handle and treat it as not
            // registered.
            if (err != 0)
                return IntPtr.Zero;

            return mem;
        }

        /// <summary>
        /// Skips zero handles, so it can be called on slots that were never created or failed to
        /// create.
        /// </summary>
        private static void TryRelease(IntPtr mem)
        {
            if (mem != IntPtr.Zero)
                OpenClNative.clReleaseMemObject(mem);
        }

        /// <summary>
        /// Keeps each CL handle next to the GL buffer name it was created from, so a change in the
        /// name shows the handle is stale.
        /// </summary>
        private sealed class ResourceTriplet
        {
            public uint VertexVbo;
            public uint NormalVbo;
            public uint ColorVbo;
            public IntPtr VertexMem;
            public IntPtr NormalMem;
            public IntPtr ColorMem;
        }
    }
}
