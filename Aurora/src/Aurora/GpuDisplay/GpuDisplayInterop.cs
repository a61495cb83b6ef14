/*
 * Routes the publishing of GPU compute output into OpenGL vertex buffers to a backend chosen per
 * call, and implements the CUDA backend, which copies three device arrays (positions, normals,
 * colors) into VBOs registered as CUDA graphics resources. AutoGpuGlInteropBackend checks the
 * buffer set's SourceAccelerator on every call to pick CUDA, OpenCL or a null fallback, then
 * forwards the call. In the CUDA backend, PrimeInteropResources registers the VBOs of both slots,
 * and NotifyComputeReady records an event on the compute stream. CopyToBackBuffer waits for that
 * event, then maps, copies and unmaps on a dedicated copy stream. It then either synchronizes at
 * once or queues a publish event that a later CopyToBackBuffer call completes. Registrations and
 * sync state are kept per buffer set in two dictionaries that Release tears down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Aurora.GpuDisplay
{
    /// <summary>
    /// Dispatching backend that reports itself available and zero-copy capable whatever Select
    /// later picks, and forwards every call to the backend Select returns.
    /// </summary>
    internal sealed class AutoGpuGlInteropBackend : IGpuGlInteropBackend
    {
        /// <summary>
        /// One instance of each backend lives as long as this object, so CUDA registrations and
        /// sync state held by _cuda persist across calls even if selection alternates between
        /// backends.
        /// </summary>
        private readonly CudaGlInteropBackend _cuda = new CudaGlInteropBackend();
        private readonly OpenClGlInteropBackend _openCl = new OpenClGlInteropBackend();
        private readonly NullGpuGlInteropBackend _fallback = new NullGpuGlInteropBackend();

        public string BackendName { get { return "Auto GPU/GL Interop"; } }
        public bool IsAvailable { get { return true; } }
        public bool SupportsZeroCopyInterop { get { return true; } }

        public void Initialize(GpuDisplayBufferSet bufferSet)
        {
            // Select runs on every call rather than once, so if SourceAccelerator changes between
            // calls, later calls go to a different backend. The chosen name is recorded each time
            // before delegating.
            IGpuGlInteropBackend backend = Select(bufferSet);
            // A null buffer set skips the recording but is still forwarded to the selected
            // backend.
            if (bufferSet != null) bufferSet.RecordBackendSelected(backend.BackendName);
            backend.Initialize(bufferSet);
        }

        public bool PrimeInteropResources(GpuDisplayBufferSet bufferSet)
        {
            IGpuGlInteropBackend backend = Select(bufferSet);
            if (bufferSet != null) bufferSet.RecordBackendSelected(backend.BackendName);
            return backend.PrimeInteropResources(bufferSet);
        }

        public bool PrepareForDraw(GpuDisplayBufferSet bufferSet)
        {
            IGpuGlInteropBackend backend = Select(bufferSet);
            if (bufferSet != null) bufferSet.RecordBackendSelected(backend.BackendName);
            return backend.PrepareForDraw(bufferSet);
        }

        public void NotifyComputeReady(GpuDisplayBufferSet bufferSet)
        {
            IGpuGlInteropBackend backend = Select(bufferSet);
            if (bufferSet != null) bufferSet.RecordBackendSelected(backend.BackendName);
            backend.NotifyComputeReady(bufferSet);
        }

        public bool CopyToBackBuffer(GpuDisplayBufferSet bufferSet)
        {
            IGpuGlInteropBackend backend = Select(bufferSet);
            if (bufferSet != null) bufferSet.RecordBackendSelected(backend.BackendName);
            return backend.CopyToBackBuffer(bufferSet);
        }

        public void Release(GpuDisplayBufferSet bufferSet)
        {
            // Release goes to all three backends rather than the selected one, because earlier
            // calls may have allocated state in whichever backend was selected at that time.
            _cuda.Release(bufferSet);
            _openCl.Release(bufferSet);
            _fallback.Release(bufferSet);
        }

        /// <summary>
        /// Match order matters: an accelerator whose type name contains "Cuda" is matched before
        /// the OpenCL checks, so a type name containing both "Cuda" and "OpenCL" goes to CUDA.
        /// Every accelerator that matches neither check gets the null backend.
        /// </summary>
        private IGpuGlInteropBackend Select(GpuDisplayBufferSet bufferSet)
        {
            object accelerator = bufferSet != null ? bufferSet.SourceAccelerator : null;
            if (InteropReflection.TypeNameContains(accelerator, "Cuda"))
            {
                return _cuda;
            }
            if (InteropReflection.TypeNameContains(accelerator, "OpenCL") || InteropReflection.TypeNameContains(accelerator, "CLAccelerator"))
            {
                return _openCl;
            }
            return _fallback;
        }
    }

    /// <summary>
    /// Publishes compute output into OpenGL VBOs through the CUDA driver API. It keeps one set of
    /// graphics-resource registrations per (buffer set, slot) pair and one InteropSyncState per
    /// buffer set, both created lazily and removed only by Release.
    /// </summary>
    internal sealed class CudaGlInteropBackend : IGpuGlInteropBackend
    {
        /// <summary>
        /// One entry per (buffer set, slot) pair, so slots 0 and 1 of the same buffer set hold
        /// separate registrations.
        /// </summary>
        private readonly Dictionary<Tuple<GpuDisplayBufferSet, int>, ResourceTriplet> _resources = new Dictionary<Tuple<GpuDisplayBufferSet, int>, ResourceTriplet>();
        private readonly Dictionary<GpuDisplayBufferSet, InteropSyncState> _syncStates = new Dictionary<GpuDisplayBufferSet, InteropSyncState>();

        /// <summary>
        /// Stores the VBO handle each resource was registered from, so EnsureResources and
        /// GetRegisteredResources can detect a handle change and treat the old registration as
        /// stale.
        /// </summary>
        private sealed class ResourceTriplet
        {
            public uint VertexVbo;
            public uint NormalVbo;
            public uint ColorVbo;
            public IntPtr VertexResource;
            public IntPtr NormalResource;
            public IntPtr ColorResource;
        }

        /// <summary>
        /// Per-buffer-set dedicated stream, two events and the bookkeeping for one in-flight
        /// publish. ComputeReadyArmed means ComputeReadyEvent has been recorded and not yet
        /// consumed. CopyQueued means a copy was enqueued and PublishCompleteEvent was recorded
        /// after it, with the Pending fields holding what TryFinalizeQueuedPublish needs to
        /// complete that write later.
        /// </summary>
        private sealed class InteropSyncState
        {
            public IntPtr CopyStream;
            public IntPtr ComputeReadyEvent;
            public IntPtr PublishCompleteEvent;
            public IntPtr LastComputeStream;
            public IntPtr LastCopyStream;
            public bool ComputeReadyArmed;
            public bool CopyQueued;
            /// <summary>
            /// -1 marks that no slot is pending; it is reset to -1 whenever a queued publish is
            /// completed or abandoned.
            /// </summary>
            public int PendingSlotIndex = -1;
            public long PendingFrameId;
            public string PendingCopyPath = string.Empty;
            public bool PendingUsedDefaultStream;
            public bool PendingUsedFallbackThisFrame;
            public bool PendingWaitedOnDefaultStream;
            public double PendingMapMs;
            public double PendingCopyMs;
            public double PendingUnmapMs;
            public long PendingBytes;
        }

        public string BackendName { get { return "CUDA/OpenGL Interop"; } }
        public bool IsAvailable { get { return true; } }
        public bool SupportsZeroCopyInterop { get { return true; } }

        public void Initialize(GpuDisplayBufferSet bufferSet)
        {
            // Only records the backend name; CUDA registration is deferred to
            // PrimeInteropResources.
            if (bufferSet != null)
            {
                bufferSet.RecordBackendSelected(BackendName);
            }
        }

        public bool PrimeInteropResources(GpuDisplayBufferSet bufferSet)
        {
            // Without a Stream nothing is registered and priming reports failure.
            if (bufferSet == null || bufferSet.Stream == null) return false;
            bufferSet.RecordBackendSelected(BackendName);
            if (!bufferSet.HasInteropBufferTargets)
            {
                bufferSet.AppendDebugTrace("CUDA prime fail interop-targets-missing");
                return false;
            }

            bool allOk = true;
            // Both slots 0 and 1 are registered. A failing slot is traced and the loop continues,
            // so the other slot can still register, but the result is true only when both slots
            // have all three resources.
            for (int slot = 0; slot < 2; slot++)
            {
                uint vertexVbo, normalVbo, colorVbo;
                if (!bufferSet.TryGetInteropSlotBuffers(slot, out vertexVbo, out normalVbo, out colorVbo))
                {
                    bufferSet.AppendDebugTrace("CUDA prime fail slot=" + slot + " handles-missing");
                    allOk = false;
                    continue;
                }

                // EnsureResources re-registers only buffers whose handle changed or whose earlier
                // registration failed, so repeated priming does little once both slots are ready.
                ResourceTriplet resources = EnsureResources(bufferSet, slot, vertexVbo, normalVbo, colorVbo);
                bool ok = resources != null
                    && resources.VertexResource != IntPtr.Zero
                    && resources.NormalResource != IntPtr.Zero
                    && resources.ColorResource != IntPtr.Zero;
                if (!ok)
                {
                    bufferSet.AppendDebugTrace("CUDA prime slot=" + slot + " ready=0 vbo=" + vertexVbo + "/" + normalVbo + "/" + colorVbo);
                }
                allOk &= ok;
            }

            if (allOk)
            {
                bufferSet.RecordInteropInfo("CUDA graphics resources registered");
            }
            else
            {
                bufferSet.RecordInteropInfo("CUDA graphics resources pending registration");
            }
            return allOk;
        }

        public bool PrepareForDraw(GpuDisplayBufferSet bufferSet)
        {
            if (bufferSet == null || bufferSet.Stream == null) return false;
            bufferSet.RecordBackendSelected(BackendName);

            // Draw readiness depends only on buffer-set flags, not on CUDA state. It needs both
            // HasInteropBufferTargets and HasPublishedInteropFrame, after which the front buffer
            // is attached for drawing.
            if (!bufferSet.HasInteropBufferTargets || !bufferSet.HasPublishedInteropFrame)
            {
                bufferSet.RecordInteropInfo("Interop buffers pending publish");
                return false;
            }

            bufferSet.AttachFrontBufferForDraw();
            bufferSet.RecordInteropSuccess(BackendName, "CUDA/GL front buffer ready");
            return true;
        }

        public void NotifyComputeReady(GpuDisplayBufferSet bufferSet)
        {
            // Returns silently unless the buffer set has device source buffers, the accelerator's
            // type name contains "Cuda", and the compute-ready event exists.
            if (bufferSet == null || !bufferSet.HasDeviceSourceBuffers) return;
            object accelerator = bufferSet.SourceAccelerator;
            if (!InteropReflection.TypeNameContains(accelerator, "Cuda")) return;

            InteropSyncState syncState = EnsureSyncState(bufferSet);
            if (syncState == null || syncState.ComputeReadyEvent == IntPtr.Zero) return;

            IntPtr computeStream = InteropReflection.GetCudaStream(accelerator);
            // Records the event on the accelerator's compute stream, so it completes only after
            // work already queued there; CopyToBackBuffer later polls it. On failure the armed
            // flag is cleared, so CopyToBackBuffer will try to record it inline.
            int recordCode = CudaNative.cuEventRecord(syncState.ComputeReadyEvent, computeStream);
            if (recordCode == 0)
            {
                syncState.LastComputeStream = computeStream;
                syncState.ComputeReadyArmed = true;
                bufferSet.RecordInteropInfo("Compute-ready event recorded stream=0x" + computeStream.ToInt64().ToString("X"));
            }
            else
            {
                syncState.ComputeReadyArmed = false;
                bufferSet.AppendDebugTrace("CUDA event record failed code=" + recordCode);
            }
        }

        public bool CopyToBackBuffer(GpuDisplayBufferSet bufferSet)
        {
            if (bufferSet == null || !bufferSet.HasDeviceSourceBuffers || bufferSet.Stream == null) return false;
            bufferSet.RecordBackendSelected(BackendName);
            bufferSet.RecordInteropAttempt(BackendName, "CUDA/GL async copy");

            // EnsureSyncState also lazily creates the stream and events. If an earlier call left a
            // copy in flight, this call only tries to finish it and starts no new copy, so at most
            // one publish per buffer set is pending.
            InteropSyncState queuedSync = EnsureSyncState(bufferSet);
            if (queuedSync != null && queuedSync.CopyQueued)
            {
                return TryFinalizeQueuedPublish(bufferSet, queuedSync);
            }

            object accelerator = bufferSet.SourceAccelerator;
            if (!InteropReflection.TypeNameContains(accelerator, "Cuda"))
            {
                bufferSet.AppendDebugTrace("CUDA backend fail accelerator-type=" + (accelerator != null ? accelerator.GetType().FullName : "null"));
                bufferSet.RecordInteropFallback(BackendName, "Accelerator is not CUDA", null);
                return false;
            }

            // Default path: copy on the compute stream itself, so stream ordering keeps the copy
            // after the compute work. A zero handle means the CUDA default stream, which also
            // counts as having waited on the default stream.
            IntPtr computeStream = InteropReflection.GetCudaStream(accelerator);
            IntPtr copyStream = computeStream;
            bool usedDefaultStream = copyStream == IntPtr.Zero;
            bool usedFallbackThisFrame = false;
            bool waitedOnDefaultStream = usedDefaultStream;
            string copyPath = usedDefaultStream ? "AsyncDefault" : "AsyncSharedComputeStream";
            bool usedDedicatedCopyStream = false;
            // The dedicated copy stream is used only when both it and the compute-ready event
            // exist and the event is found complete; otherwise the shared-stream path chosen above
            // stands.
            if (queuedSync != null && queuedSync.CopyStream != IntPtr.Zero && queuedSync.ComputeReadyEvent != IntPtr.Zero)
            {
                queuedSync.LastComputeStream = computeStream;
                // Records the event inline when NotifyComputeReady did not arm it or its record
                // failed. If this record also fails, the armed check below is skipped and the
                // shared stream is used.
                if (!queuedSync.ComputeReadyArmed)
                {
                    int recordCode = CudaNative.cuEventRecord(queuedSync.ComputeReadyEvent, computeStream);
                    if (recordCode == 0)
                    {
                        queuedSync.ComputeReadyArmed = true;
                        bufferSet.AppendDebugTrace("CUDA compute-ready event recorded inline stream=0x" + computeStream.ToInt64().ToString("X"));
                    }
                    else
                    {
                        bufferSet.AppendDebugTrace("CUDA inline event record failed code=" + recordCode);
                    }
                }

                if (queuedSync.ComputeReadyArmed)
                {
                    // CUDA_ERROR_NOT_READY means compute is still running. Returning false without
                    // beginning a write leaves the event armed, so the next call polls again
                    // without re-recording it.
                    int queryCode = CudaNative.cuEventQuery(queuedSync.ComputeReadyEvent);
                    if (queryCode == CudaNative.CUDA_ERROR_NOT_READY)
                    {
                        bufferSet.RecordInteropCopyPath("AsyncDedicatedPending", computeStream, queuedSync.CopyStream, false, false, false);
                        bufferSet.RecordInteropInfo("Waiting on compute-ready");
                        return false;
                    }

                    if (queryCode == 0)
                    {
                        // On completion the event is disarmed, so the next frame needs a fresh
                        // record. The copy moves to the dedicated non-blocking stream, which needs
                        // no ordering of its own with compute because the event has already fired.
                        queuedSync.ComputeReadyArmed = false;
                        copyStream = queuedSync.CopyStream;
                        usedDefaultStream = false;
                        waitedOnDefaultStream = false;
                        usedDedicatedCopyStream = true;
                        copyPath = "AsyncDedicatedReady";
                        bufferSet.AppendDebugTrace("CUDA compute-ready satisfied stream=0x" + computeStream.ToInt64().ToString("X") + " copy=0x" + copyStream.ToInt64().ToString("X"));
                    }
                    else
                    {
                        // Any other query result falls back to the shared compute-stream path and
                        // leaves the event armed.
                        bufferSet.AppendDebugTrace("CUDA compute-ready query failed code=" + queryCode);
                    }
                }
            }

            int slotIndex;
            uint vertexVbo;
            uint normalVbo;
            uint colorVbo;
            long frameId;
            // Every exit after a successful begin either calls CompleteInteropWrite for this slot
            // and frame, or stores them in the sync state so TryFinalizeQueuedPublish can complete
            // the write later.
            if (!bufferSet.TryBeginInteropWrite(out slotIndex, out vertexVbo, out normalVbo, out colorVbo, out frameId))
            {
                bufferSet.AppendDebugTrace("CUDA backend fail begin-write");
                bufferSet.RecordInteropFallback(BackendName, "Interop back buffer unavailable", null);
                return false;
            }
            bufferSet.AppendDebugTrace("CUDA begin slot=" + slotIndex + " frame=" + frameId + " vbo=" + vertexVbo + "/" + normalVbo + "/" + colorVbo);
            bool success = false;

            try
            {
                IntPtr positionsPtr = InteropReflection.GetNativePtr(bufferSet.DevicePositionsBuffer);
                IntPtr normalsPtr = InteropReflection.GetNativePtr(bufferSet.DeviceNormalsBuffer);
                IntPtr colorsPtr = InteropReflection.GetNativePtr(bufferSet.DeviceColorsBuffer);
                // Recorded before the copy, so the chosen path is visible even if a later step
                // fails. It is recorded again after the copy in case it changed to FallbackSync.
                bufferSet.RecordInteropCopyPath(copyPath, computeStream, copyStream, usedDefaultStream, usedFallbackThisFrame, waitedOnDefaultStream);
                bufferSet.AppendDebugTrace("CUDA ptrs compute=0x" + computeStream.ToInt64().ToString("X") + " copy=0x" + copyStream.ToInt64().ToString("X") + " pos=0x" + positionsPtr.ToInt64().ToString("X") + " nrm=0x" + normalsPtr.ToInt64().ToString("X") + " col=0x" + colorsPtr.ToInt64().ToString("X") + " dedicated=" + (usedDedicatedCopyStream ? 1 : 0));

                if (positionsPtr == IntPtr.Zero || normalsPtr == IntPtr.Zero || colorsPtr == IntPtr.Zero)
                {
                    bufferSet.RecordInteropFallback(BackendName, "Failed to resolve CUDA source device pointers", null);
                    bufferSet.CompleteInteropWrite(slotIndex, frameId, false);
                    return false;
                }

                double mapMs = 0.0;
                double copyMs = 0.0;
                double unmapMs = 0.0;
                long bytes = 0;
                Stopwatch total = Stopwatch.StartNew();
                // Lookup only, with no registration here: if the slot was never primed or its VBO
                // handles changed since priming, the result is null and the buffer set is marked
                // prime-dirty instead.
                ResourceTriplet resources = GetRegisteredResources(bufferSet, slotIndex, vertexVbo, normalVbo, colorVbo);
                bufferSet.AppendDebugTrace("CUDA resources v=0x" + (resources != null ? resources.VertexResource.ToInt64() : 0).ToString("X") + " n=0x" + (resources != null ? resources.NormalResource.ToInt64() : 0).ToString("X") + " c=0x" + (resources != null ? resources.ColorResource.ToInt64() : 0).ToString("X"));
                if (resources == null || resources.VertexResource == IntPtr.Zero || resources.NormalResource == IntPtr.Zero || resources.ColorResource == IntPtr.Zero)
                {
                    bufferSet.MarkInteropPrimeDirty("CUDA resources missing");
                    bufferSet.RecordInteropFallback(BackendName, "CUDA graphics resources not registered on GL thread", null);
                    bufferSet.CompleteInteropWrite(slotIndex, frameId, false);
                    return false;
                }

                IntPtr[] mapped = new IntPtr[] { resources.VertexResource, resources.NormalResource, resources.ColorResource };
                Stopwatch phase = Stopwatch.StartNew();
                // All three resources are mapped in one call on the copy stream, so the mapping is
                // ordered before the copies queued on that same stream.
                int code = CudaNative.cuGraphicsMapResources((uint)mapped.Length, mapped, copyStream);
                if (code != 0)
                {
                    bufferSet.AppendDebugTrace("CUDA map fail code=" + code);
                    bufferSet.MarkInteropPrimeDirty("CUDA map fail code=" + code);
                    bufferSet.RecordInteropFallback(BackendName, "cuGraphicsMapResources failed", null);
                    bufferSet.CompleteInteropWrite(slotIndex, frameId, false);
                    return false;
                }
                phase.Stop();
                mapMs = phase.Elapsed.TotalMilliseconds;

                try
                {
                    // Counts are in floats, converted at 4 bytes per float; for example, 3000
                    // position floats give 12000 bytes. The three sizes are summed as long for the
                    // timing record.
                    int positionsBytes = bufferSet.Counts.PositionFloatCount * 4;
                    int normalsBytes = bufferSet.Counts.NormalFloatCount * 4;
                    int colorsBytes = bufferSet.Counts.ColorFloatCount * 4;
                    bytes = (long)positionsBytes + (long)normalsBytes + (long)colorsBytes;

                    phase.Restart();
                    bool fallbackPositions = false;
                    bool fallbackNormals = false;
                    bool fallbackColors = false;
                    // && short-circuits: if the positions copy fails, normals and colors are not
                    // attempted and their fallback flags stay false.
                    success = CopyMapped(resources.VertexResource, positionsPtr, positionsBytes, copyStream, bufferSet, out fallbackPositions)
                        && CopyMapped(resources.NormalResource, normalsPtr, normalsBytes, copyStream, bufferSet, out fallbackNormals)
                        && CopyMapped(resources.ColorResource, colorsPtr, colorsBytes, copyStream, bufferSet, out fallbackColors);
                    // A fallback can only happen on the default stream, when the async copy failed
                    // and a blocking copy was used instead; the path label then becomes
                    // FallbackSync.
                    usedFallbackThisFrame = fallbackPositions || fallbackNormals || fallbackColors;
                    if (usedFallbackThisFrame)
                    {
                        copyPath = "FallbackSync";
                    }
                    bufferSet.RecordInteropCopyPath(copyPath, computeStream, copyStream, usedDefaultStream, usedFallbackThisFrame, waitedOnDefaultStream);
                    if (!success)
                    {
                        bufferSet.AppendDebugTrace("CUDA CopyMapped fail");
                    }
                    phase.Stop();
                    copyMs = phase.Elapsed.TotalMilliseconds;
                }
                finally
                {
                    // Unmapping runs even after a failed or throwing copy, so the resources are
                    // unmapped in those cases too. An unmap error is only traced and does not
                    // change success.
                    phase.Restart();
                    int unmapCode = CudaNative.cuGraphicsUnmapResources((uint)mapped.Length, mapped, copyStream);
                    if (unmapCode != 0)
                    {
                        bufferSet.AppendDebugTrace("CUDA unmap code=" + unmapCode);
                    }
                    phase.Stop();
                    unmapMs = phase.Elapsed.TotalMilliseconds;
                }

                total.Stop();
                double prepareMs = total.Elapsed.TotalMilliseconds;
                // This first timing record excludes stream synchronization; the synchronous path
                // below records again with the sync time added.
                bufferSet.RecordPrepareTiming(prepareMs, mapMs, copyMs, 0.0, unmapMs, bytes);
                bufferSet.RecordInteropCopyPath(copyPath, computeStream, copyStream, usedDefaultStream, usedFallbackThisFrame, waitedOnDefaultStream);
                if (!success)
                {
                    bufferSet.CompleteInteropWrite(slotIndex, frameId, false);
                    bufferSet.RecordInteropFallback(BackendName, "CUDA mapped copy failed", null);
                    return false;
                }

                // Asynchronous publish: record PublishCompleteEvent on the copy stream after the
                // copies and unmap, save everything needed to finish the write, and return false.
                // A later CopyToBackBuffer call sees CopyQueued and completes the write through
                // TryFinalizeQueuedPublish. This is skipped after a blocking fallback copy, since
                // that data is already in place.
                if (queuedSync != null && queuedSync.PublishCompleteEvent != IntPtr.Zero && !usedFallbackThisFrame)
                {
                    int publishRecordCode = CudaNative.cuEventRecord(queuedSync.PublishCompleteEvent, copyStream);
                    if (publishRecordCode == 0)
                    {
                        queuedSync.CopyQueued = true;
                        queuedSync.PendingSlotIndex = slotIndex;
                        queuedSync.PendingFrameId = frameId;
                        queuedSync.PendingCopyPath = copyPath;
                        queuedSync.PendingUsedDefaultStream = usedDefaultStream;
                        queuedSync.PendingUsedFallbackThisFrame = usedFallbackThisFrame;
                        queuedSync.PendingWaitedOnDefaultStream = waitedOnDefaultStream;
                        queuedSync.PendingMapMs = mapMs;
                        queuedSync.PendingCopyMs = copyMs;
                        queuedSync.PendingUnmapMs = unmapMs;
                        queuedSync.PendingBytes = bytes;
                        queuedSync.LastCopyStream = copyStream;
                        bufferSet.RecordInteropInfo("Pending interop publish (slot " + slotIndex + ", frame " + frameId + ")");
                        return false;
                    }
                    bufferSet.AppendDebugTrace("CUDA publish event record failed code=" + publishRecordCode);
                }

                // Synchronous publish, reached when there is no publish event, when recording it
                // failed, or when the fallback copy was used. It blocks on the copy stream and
                // then completes the write immediately.
                phase.Restart();
                int syncCode = SyncCopyStream(copyStream, bufferSet);
                phase.Stop();
                double syncMs = phase.Elapsed.TotalMilliseconds;
                // total was stopped before the sync, so the sync time is added separately; for
                // example, 2.0 ms total plus 0.5 ms sync is reported as 2.5 ms.
                bufferSet.RecordPrepareTiming(total.Elapsed.TotalMilliseconds + syncMs, mapMs, copyMs, syncMs, unmapMs, bytes);
                if (syncCode != 0)
                {
                    bufferSet.AppendDebugTrace("CUDA stream sync code=" + syncCode);
                    bufferSet.CompleteInteropWrite(slotIndex, frameId, false);
                    bufferSet.RecordInteropFallback(BackendName, "CUDA sync fallback failed", null);
                    return false;
                }

                bufferSet.CompleteInteropWrite(slotIndex, frameId, true);
                bufferSet.RecordInteropSuccess(BackendName, "CUDA/GL fallback publish complete -> buffer " + slotIndex);
                return true;
            }
            catch (Exception ex)
            {
                bufferSet.AppendDebugTrace("CUDA exception:" + ex.GetType().Name + ":" + ex.Message);
                // Clears queued-publish state before failing the write, so a later call does not
                // try to finalize this slot.
                if (queuedSync != null)
                {
                    queuedSync.CopyQueued = false;
                    queuedSync.PendingSlotIndex = -1;
                }
                bufferSet.CompleteInteropWrite(slotIndex, frameId, false);
                bufferSet.RecordInteropFallback(BackendName, "CUDA/GL interop exception", ex);
                return false;
            }
        }

        /// <summary>
        /// Completes the write saved by CopyToBackBuffer once PublishCompleteEvent has fired, and
        /// returns true only on that completion. NOT_READY leaves the state untouched so the next
        /// call polls again. Any other query code fails the pending write and clears the queue.
        /// </summary>
        private bool TryFinalizeQueuedPublish(GpuDisplayBufferSet bufferSet, InteropSyncState syncState)
        {
            if (bufferSet == null || syncState == null || !syncState.CopyQueued) return false;
            // With no event there is nothing to poll, so the pending write is completed at once as
            // successful.
            if (syncState.PublishCompleteEvent == IntPtr.Zero)
            {
                syncState.CopyQueued = false;
                bufferSet.CompleteInteropWrite(syncState.PendingSlotIndex, syncState.PendingFrameId, true);
                bufferSet.RecordInteropSuccess(BackendName, "CUDA/GL publish complete -> buffer " + syncState.PendingSlotIndex);
                syncState.PendingSlotIndex = -1;
                return true;
            }

            int queryCode = CudaNative.cuEventQuery(syncState.PublishCompleteEvent);
            if (queryCode == CudaNative.CUDA_ERROR_NOT_READY)
            {
                bufferSet.RecordInteropInfo("Pending interop publish (slot " + syncState.PendingSlotIndex + ", frame " + syncState.PendingFrameId + ")");
                return false;
            }

            if (queryCode != 0)
            {
                bufferSet.AppendDebugTrace("CUDA publish event query failed code=" + queryCode);
                bufferSet.CompleteInteropWrite(syncState.PendingSlotIndex, syncState.PendingFrameId, false);
                bufferSet.RecordInteropFallback(BackendName, "CUDA publish event query failed", null);
                syncState.CopyQueued = false;
                syncState.PendingSlotIndex = -1;
                return false;
            }

            // The stored stream handles and flags are reported because this completion belongs to
            // the earlier call that queued the copy, not to the current one.
            bufferSet.RecordInteropCopyPath(
                syncState.PendingCopyPath,
                syncState.LastComputeStream,
                syncState.LastCopyStream,
                syncState.PendingUsedDefaultStream,
                syncState.PendingUsedFallbackThisFrame,
                syncState.PendingWaitedOnDefaultStream);
            bufferSet.CompleteInteropWrite(syncState.PendingSlotIndex, syncState.PendingFrameId, true);
            bufferSet.RecordInteropSuccess(BackendName, "CUDA/GL publish complete -> buffer " + syncState.PendingSlotIndex);
            syncState.CopyQueued = false;
            syncState.PendingSlotIndex = -1;
            syncState.PendingFrameId = 0;
            syncState.PendingCopyPath = string.Empty;
            return true;
        }

        /// <summary>
        /// Creates the state on first use, and on every call retries creating any stream or event
        /// handle that is still zero, so a failed creation is tried again on the next frame.
        /// Failures are only traced; callers check each handle against IntPtr.Zero.
        /// </summary>
        private InteropSyncState EnsureSyncState(GpuDisplayBufferSet bufferSet)
        {
            if (bufferSet == null) return null;

            InteropSyncState syncState;
            if (!_syncStates.TryGetValue(bufferSet, out syncState))
            {
                syncState = new InteropSyncState();
                _syncStates.Add(bufferSet, syncState);
            }

            if (syncState.CopyStream == IntPtr.Zero)
            {
                IntPtr copyStream;
                // A non-blocking stream does not synchronize implicitly with the default stream,
                // so copies on it rely on the compute-ready event for ordering.
                int createCode = CudaNative.cuStreamCreate(out copyStream, CudaNative.CU_STREAM_NON_BLOCKING);
                if (createCode == 0)
                {
                    syncState.CopyStream = copyStream;
                    bufferSet.AppendDebugTrace("CUDA dedicated copy stream created 0x" + copyStream.ToInt64().ToString("X"));
                }
                else
                {
                    bufferSet.AppendDebugTrace("CUDA dedicated copy stream create failed code=" + createCode);
                }
            }

            if (syncState.ComputeReadyEvent == IntPtr.Zero)
            {
                IntPtr readyEvent;
                // Timing is disabled because these events are only recorded and queried for
                // completion.
                int eventCode = CudaNative.cuEventCreate(out readyEvent, CudaNative.CU_EVENT_DISABLE_TIMING);
                if (eventCode == 0)
                {
                    syncState.ComputeReadyEvent = readyEvent;
                    bufferSet.AppendDebugTrace("CUDA compute-ready event created 0x" + readyEvent.ToInt64().ToString("X"));
                }
                else
                {
                    bufferSet.AppendDebugTrace("CUDA compute-ready event create failed code=" + eventCode);
                }
            }

            if (syncState.PublishCompleteEvent == IntPtr.Zero)
            {
                IntPtr publishEvent;
                int publishCode = CudaNative.cuEventCreate(out publishEvent, CudaNative.CU_EVENT_DISABLE_TIMING);
                if (publishCode == 0)
                {
                    syncState.PublishCompleteEvent = publishEvent;
                    bufferSet.AppendDebugTrace("CUDA publish-complete event created 0x" + publishEvent.ToInt64().ToString("X"));
                }
                else
                {
                    bufferSet.AppendDebugTrace("CUDA publish-complete event create failed code=" + publishCode);
                }
            }

            return syncState;
        }

        /// <summary>
        /// Returns null when the slot was never registered or when any of the three VBO handles
        /// differs from the registered one; for example, a slot registered with 7/8/9 and now asked
        /// for 7/8/12 returns null.
        /// </summary>
        private ResourceTriplet GetRegisteredResources(GpuDisplayBufferSet bufferSet, int slotIndex, uint vertexVbo, uint normalVbo, uint colorVbo)
        {
            var key = Tuple.Create(bufferSet, slotIndex);
            ResourceTriplet resources;
            if (!_resources.TryGetValue(key, out resources))
            {
                return null;
            }

            if (resources.VertexVbo != vertexVbo || resources.NormalVbo != normalVbo || resources.ColorVbo != colorVbo)
            {
                return null;
            }

            return resources;
        }

        /// <summary>
        /// Each buffer is re-registered independently when its handle changed or its previous
        /// registration failed: the old resource is unregistered first, then the new handle is
        /// registered. A failed Register still stores the new VBO but leaves a zero resource, which
        /// triggers another attempt on the next call.
        /// </summary>
        private ResourceTriplet EnsureResources(GpuDisplayBufferSet bufferSet, int slotIndex, uint vertexVbo, uint normalVbo, uint colorVbo)
        {
            var key = Tuple.Create(bufferSet, slotIndex);
            ResourceTriplet resources;
            if (!_resources.TryGetValue(key, out resources))
            {
                resources = new ResourceTriplet();
                _resources.Add(key, resources);
            }

            if (resources.VertexVbo != vertexVbo || resources.VertexResource == IntPtr.Zero)
            {
                TryUnregister(resources.VertexResource);
                resources.VertexResource = Register(vertexVbo, bufferSet, "vertex");
                resources.VertexVbo = vertexVbo;
            }
            if (resources.NormalVbo != normalVbo || resources.NormalResource == IntPtr.Zero)
            {
                TryUnregister(resources.NormalResource);
                resources.NormalResource = Register(normalVbo, bufferSet, "normal");
                resources.NormalVbo = normalVbo;
            }
            if (resources.ColorVbo != colorVbo || resources.ColorResource == IntPtr.Zero)
            {
                TryUnregister(resources.ColorResource);
                resources.ColorResource = Register(colorVbo, bufferSet, "color");
                resources.ColorVbo = colorVbo;
            }

            return resources;
        }

        private static IntPtr Register(uint vbo, GpuDisplayBufferSet bufferSet, string label)
        {
            // A zero VBO is rejected without calling CUDA.
            if (vbo == 0)
            {
                if (bufferSet != null)
                {
                    bufferSet.AppendDebugTrace("CUDA register " + label + " fail vbo=0");
                }
                return IntPtr.Zero;
            }

            IntPtr resource;
            // WRITE_DISCARD tells CUDA the buffer's previous contents need not be preserved, which
            // fits the full overwrite done by CopyMapped.
            int code = CudaNative.cuGraphicsGLRegisterBuffer(out resource, vbo, CudaNative.CU_GRAPHICS_REGISTER_FLAGS_WRITE_DISCARD);
            if (code != 0)
            {
                if (bufferSet != null)
                {
                    bufferSet.AppendDebugTrace("CUDA register " + label + " fail code=" + code + " vbo=" + vbo);
                }
                return IntPtr.Zero;
            }

            if (bufferSet != null)
            {
                bufferSet.AppendDebugTrace("CUDA register " + label + " ok handle=0x" + resource.ToInt64().ToString("X") + " vbo=" + vbo);
            }
            return resource;
        }

        /// <summary>
        /// Copies byteCount bytes from the source device pointer into a resource that must already
        /// be mapped. A reported size of zero skips the size check; otherwise a destination smaller
        /// than byteCount fails, for example size 8000 for a 12000-byte copy.
        /// </summary>
        private static bool CopyMapped(IntPtr resource, IntPtr sourceDevicePtr, int byteCount, IntPtr streamPtr, GpuDisplayBufferSet bufferSet, out bool usedFallback)
        {
            usedFallback = false;
            if (resource == IntPtr.Zero || sourceDevicePtr == IntPtr.Zero || byteCount <= 0)
            {
                return false;
            }

            IntPtr destinationDevicePtr;
            IntPtr destinationSize;
            int code = CudaNative.cuGraphicsResourceGetMappedPointer_v2(out destinationDevicePtr, out destinationSize, resource);
            if (code != 0)
            {
                return false;
            }
            if (destinationDevicePtr == IntPtr.Zero)
            {
                return false;
            }
            if (destinationSize != IntPtr.Zero && destinationSize.ToInt64() < byteCount)
            {
                return false;
            }

            // With an explicit stream the async copy's result is final, and no blocking fallback
            // is tried.
            if (streamPtr != IntPtr.Zero)
            {
                code = CudaNative.cuMemcpyDtoDAsync_v2(destinationDevicePtr, sourceDevicePtr, new IntPtr(byteCount), streamPtr);
                return code == 0;
            }

            // On the default stream, a failed async copy is retried as a blocking copy, and
            // usedFallback tells the caller this frame was published synchronously.
            code = CudaNative.cuMemcpyDtoDAsync_v2(destinationDevicePtr, sourceDevicePtr, new IntPtr(byteCount), IntPtr.Zero);
            if (code == 0)
            {
                if (bufferSet != null)
                {
                    bufferSet.AppendDebugTrace("CUDA async copy on default stream");
                }
                return true;
            }

            usedFallback = true;
            if (bufferSet != null)
            {
                bufferSet.AppendDebugTrace("CUDA async fallback sync-copy code=" + code);
            }
            return CudaNative.cuMemcpyDtoD_v2(destinationDevicePtr, sourceDevicePtr, new IntPtr(byteCount)) == 0;
        }

        /// <summary>
        /// Blocks until the stream drains. Only for the default stream does a failure fall back to
        /// synchronizing the whole context; a failure on a created stream is returned as it is.
        /// </summary>
        private static int SyncCopyStream(IntPtr streamPtr, GpuDisplayBufferSet bufferSet)
        {
            int code = CudaNative.cuStreamSynchronize(streamPtr);
            if (code == 0) return 0;
            if (streamPtr == IntPtr.Zero)
            {
                if (bufferSet != null)
                {
                    bufferSet.AppendDebugTrace("CUDA stream sync fallback ctx code=" + code);
                }
                return CudaNative.cuCtxSynchronize();
            }
            return code;
        }

        private static void TryDestroyEvent(IntPtr hEvent)
        {
            // Zero handles are skipped and the destroy result is ignored.
            if (hEvent == IntPtr.Zero) return;
            CudaNative.cuEventDestroy_v2(hEvent);
        }

        private static void TryDestroyStream(IntPtr hStream)
        {
            if (hStream == IntPtr.Zero) return;
            CudaNative.cuStreamDestroy_v2(hStream);
        }

        private static void TryUnregister(IntPtr resource)
        {
            // Zero handles are skipped because failed registrations are stored as IntPtr.Zero; the
            // unregister result is ignored.
            if (resource == IntPtr.Zero)
            {
                return;
            }

            CudaNative.cuGraphicsUnregisterResource(resource);
        }

        public void Release(GpuDisplayBufferSet bufferSet)
        {
            if (bufferSet == null)
            {
                return;
            }

            // Keys are collected first because removing entries from a Dictionary while
            // enumerating it throws. Keys are matched to the buffer set by reference.
            var toRemove = new List<Tuple<GpuDisplayBufferSet, int>>();
            foreach (KeyValuePair<Tuple<GpuDisplayBufferSet, int>, ResourceTriplet> item in _resources)
            {
                if (ReferenceEquals(item.Key.Item1, bufferSet))
                {
                    toRemove.Add(item.Key);
                }
            }

            foreach (Tuple<GpuDisplayBufferSet, int> key in toRemove)
            {
                ResourceTriplet resources = _resources[key];
                TryUnregister(resources.VertexResource);
                TryUnregister(resources.NormalResource);
                TryUnregister(resources.ColorResource);
                _resources.Remove(key);
            }

            InteropSyncState syncState;
            // Destroys both events and the dedicated stream and drops the state, so a later
            // EnsureSyncState for the same buffer set creates fresh handles.
            if (_syncStates.TryGetValue(bufferSet, out syncState))
            {
                TryDestroyEvent(syncState.PublishCompleteEvent);
                TryDestroyEvent(syncState.ComputeReadyEvent);
                TryDestroyStream(syncState.CopyStream);
                _syncStates.Remove(bufferSet);
            }
        }
    }
}
