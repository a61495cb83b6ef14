/*
 * Keeps one streamed mesh's display state: a StreamMeshData, CPU-side arrays for the upload path,
 * and a pair of GL buffer slots that an interop backend fills from bound device buffers. Ensure
 * sizes the stream and arrays, and BindDeviceSourceBuffers supplies the device sources. A publish
 * request marked from compute is serviced inside PrepareStreamForDraw, the stream's PrepareForDraw
 * callback, which copies into the back slot, swaps it to the front and attaches it as the stream's
 * external buffers. When interop fails, the previous frame is held for a small budget of draws
 * before external buffers are cleared for CPU upload. Slot, frame and request counters are guarded
 * by one lock, and the status fields feed GetInteropSummary.
 */
using Rhino;
using Rhino.Display;
using static ghgl.GLSLViewModel;
using ILGPU;
using ILGPU.Runtime;
using System;

namespace Aurora.GpuDisplay
{
    /// <summary>
    /// Double-buffered: the slot at _frontSlotIndex is attached for drawing while the other slot is
    /// the write target, and frame ids decide when a finished write becomes visible.
    /// </summary>
    internal sealed class GpuDisplayBufferSet
    {
        /// <summary>
        /// One side of the double buffer. Here only Storage's three GL buffer names are read or
        /// written, and EnsureInteropSlot creates them lazily. Each capacity field records the byte
        /// size last passed to glBufferData for its buffer.
        /// </summary>
        private sealed class InteropSlot
        {
            public StreamMeshData Storage;
            public int PositionFloatCapacity;
            public int NormalFloatCapacity;
            public int ColorFloatCapacity;
            /// <summary>
            /// A zero name means the buffer has not been generated yet or was released, so callers
            /// test for it before using the slot.
            /// </summary>
            public uint VertexVbo { get { return Storage == null ? 0U : Storage.VertexVbo; } }
            public uint NormalVbo { get { return Storage == null ? 0U : Storage.NormalVbo; } }
            public uint ColorVbo { get { return Storage == null ? 0U : Storage.ColorVbo; } }
        }

        private readonly IGpuGlInteropBackend _interopBackend;
        /// <summary>
        /// Counts consecutive held draws since the last reset; TryHoldPreviousFrame compares it
        /// with the budget.
        /// </summary>
        private int _staleFrameHoldCount;
        private const int DefaultStaleFrameHoldBudget = 3;
        /// <summary>
        /// These are the target and usage passed to glBindBuffer and glBufferData when slot buffers
        /// are allocated.
        /// </summary>
        private const uint GlArrayBuffer = 34962U;
        private const uint GlStreamDraw = 35040U;
        /// <summary>
        /// This is the slot attached for drawing; a write always goes to the other slot.
        /// </summary>
        private int _frontSlotIndex;
        /// <summary>
        /// Frame ids start at 0, which means nothing has been written or shown. Published is the
        /// last successfully written frame, ready is the frame waiting in _readySlotIndex, and
        /// displayed is the frame at the front.
        /// </summary>
        private long _readyFrameId;
        private long _displayedFrameId;
        private long _publishedFrameId;
        /// <summary>
        /// Publish requests are numbered. Pending is the latest id requested, serviced is the
        /// highest id completed, and active is the id being retried, where 0 means none.
        /// </summary>
        private long _pendingPublishRequestId;
        private long _servicedPublishRequestId;
        private long _activePublishRequestId;
        /// <summary>
        /// Holds the last status signature seen by LogStateChangeIfNeeded, so identical repeats are
        /// skipped.
        /// </summary>
        private string _lastLoggedStateSignature = string.Empty;

        /// <summary>
        /// Guards slot contents, slot indices, frame and request ids, and the prime flag; status
        /// strings are written both inside and outside it.
        /// </summary>
        private readonly object _interopGate = new object();
        private readonly InteropSlot[] _interopSlots = new InteropSlot[] { new InteropSlot(), new InteropSlot() };
        /// <summary>
        /// A value of -1 means no slot holds an undisplayed frame (ready) or no write is in
        /// progress (writing).
        /// </summary>
        private int _readySlotIndex = -1;
        private int _writingSlotIndex = -1;
        /// <summary>
        /// Starts true and stays true until a backend prime succeeds. Any newly generated slot
        /// buffer, release or reset sets it again.
        /// </summary>
        private bool _interopPrimeDirty = true;

        public bool InteropEnabled { get; private set; } = true;
        /// <summary>
        /// Default maximum number of consecutive draws TryHoldPreviousFrame may hold; a negative
        /// maxFrames argument falls back to this value.
        /// </summary>
        public int TransientHoldBudget { get; set; } = DefaultStaleFrameHoldBudget;
        /// <summary>
        /// Without a backend argument an AutoGpuGlInteropBackend is created. Status strings start
        /// at placeholder values that GetInteropSummary shows until real results arrive.
        /// </summary>
        public GpuDisplayBufferSet(string name, IGpuGlInteropBackend interopBackend = null)
        {
            Name = name;
            _interopBackend = interopBackend ?? new AutoGpuGlInteropBackend();
            Counts = new GpuDisplayCounts();
            SelectedBackendName = "Pending";
            LastAttemptBackendName = "None";
            LastStatus = "Idle";
            LastError = string.Empty;
            LastDebugTrace = string.Empty;
            LastCopyPath = string.Empty;
        }

        public string Name { get; }
        public GpuDisplayCounts Counts { get; }
        public StreamMeshData Stream { get; private set; }
        public float[] Positions { get; private set; }
        public float[] Normals { get; private set; }
        public float[] Colors { get; private set; }
        public int[] Indices { get; private set; }

        /// <summary>
        /// These are held as object. Only their presence is checked here, and the backend reaches
        /// them through this instance.
        /// </summary>
        public object DevicePositionsBuffer { get; private set; }
        public object DeviceNormalsBuffer { get; private set; }
        public object DeviceColorsBuffer { get; private set; }
        public object SourceAccelerator { get; private set; }

        public string SelectedBackendName { get; private set; }
        public string LastAttemptBackendName { get; private set; }
        public string LastStatus { get; private set; }
        public string LastError { get; private set; }
        public string LastDebugTrace { get; private set; }

        /// <summary>
        /// Counters shown in the detailed summary; RecordInteropAttempt, RecordInteropSuccess and
        /// RecordInteropFallback each bump one of them.
        /// </summary>
        public int InteropAttemptCount { get; private set; }
        public int InteropSuccessCount { get; private set; }
        public int InteropFallbackCount { get; private set; }

        public bool LastPrepareSucceeded { get; private set; }
        public double LastPrepareTotalMs { get; private set; }
        public double LastPrepareMapMs { get; private set; }
        public double LastPrepareCopyMs { get; private set; }
        public double LastPrepareSyncMs { get; private set; }
        public double LastPrepareUnmapMs { get; private set; }
        public long LastPrepareBytes { get; private set; }
        public string LastCopyPath { get; private set; }
        /// <summary>
        /// RecordInteropCopyPath overwrites these copy-path fields as a group, and each new attempt
        /// clears them.
        /// </summary>
        public IntPtr LastComputeStreamPtr { get; private set; }
        public IntPtr LastInteropCopyStreamPtr { get; private set; }
        public bool LastUsedDefaultStream { get; private set; }
        public bool LastUsedFallbackThisFrame { get; private set; }
        public bool LastWaitedOnDefaultStream { get; private set; }

        /// <summary>
        /// The summary reports Interop only when all three hold: interop is enabled, the last
        /// prepare succeeded, and the stream has external GL buffers attached.
        /// </summary>
        public bool InteropActive { get { return InteropEnabled && LastPrepareSucceeded && HasExternalGlBuffers; } }
        public bool HasStream { get { return Stream != null; } }
        public bool HasExternalGlBuffers { get { return Stream != null && Stream.HasAnyExternalGlBuffer; } }
        public bool HasDeviceSourceBuffers { get { return DevicePositionsBuffer != null && DeviceNormalsBuffer != null && DeviceColorsBuffer != null && SourceAccelerator != null; } }
        /// <summary>
        /// Requires all six names, unlike the ok result of EnsureInteropBufferTargets, which tests
        /// only the two vertex buffers.
        /// </summary>
        public bool HasInteropBufferTargets { get { lock (_interopGate) { return _interopSlots[0].VertexVbo != 0U && _interopSlots[0].NormalVbo != 0U && _interopSlots[0].ColorVbo != 0U && _interopSlots[1].VertexVbo != 0U && _interopSlots[1].NormalVbo != 0U && _interopSlots[1].ColorVbo != 0U; } } }
        /// <summary>
        /// True once any write has completed since the last reset of interop state.
        /// </summary>
        public bool HasPublishedInteropFrame { get { lock (_interopGate) { return _publishedFrameId > 0; } } }
        public int FrontBufferIndex { get { lock (_interopGate) { return _frontSlotIndex; } } }
        public int ReadyBufferIndex { get { lock (_interopGate) { return _readySlotIndex; } } }
        public long PublishedFrameId { get { lock (_interopGate) { return _publishedFrameId; } } }
        /// <summary>
        /// True while some request id has been marked beyond the last serviced one.
        /// </summary>
        public bool HasPendingInteropPublishRequest { get { lock (_interopGate) { return _pendingPublishRequestId > _servicedPublishRequestId; } } }
        public long PendingPublishRequestId { get { lock (_interopGate) { return _pendingPublishRequestId; } } }

        /// <summary>
        /// Sizes the stream for a draw. It rebuilds the stream when the draw mode, pass id or
        /// capacity no longer fit; otherwise it updates the existing stream's settings in place.
        /// Negative counts are treated as zero.
        /// </summary>
        public void Ensure(int vertexCount, int indexCount, uint drawMode, int passId, bool visible, bool? depthTestingOverride = null, bool? depthWritingOverride = null, float lineWidthOverride = 0f, bool keepCapacity = false)
        {
            var vertices = vertexCount < 0 ? 0 : vertexCount;
            var indices = indexCount < 0 ? 0 : indexCount;
            // With keepCapacity false, any size change rebuilds (capacity 1000, request 800
            // rebuilds at 800). With keepCapacity true, only growth rebuilds (request 800 keeps
            // 1000; request 1200 rebuilds at max(1000, 1200) = 1200).
            var needsRecreate = Stream == null || Stream.DrawModeOverride != drawMode || Stream.PassId != passId || (!keepCapacity && (Counts.VertexCapacity != vertices || Counts.IndexCapacity != indices)) || (keepCapacity && (Counts.VertexCapacity < vertices || Counts.IndexCapacity < indices));

            if (needsRecreate)
            {
                var vertexCapacity = keepCapacity ? Math.Max(Counts.VertexCapacity, vertices) : vertices;
                var indexCapacity = keepCapacity ? Math.Max(Counts.IndexCapacity, indices) : indices;
                // The release runs before the new stream is made, so slot buffers, device bindings
                // and frame ids from the old size are dropped and later regenerated.
                ReleaseGlResources();
                // PrepareStreamForDraw is attached here, so every rebuilt stream routes its draw
                // preparation through the interop path.
                Stream = new StreamMeshData(vertexCapacity, indexCapacity)
                {
                    DrawModeOverride = drawMode,
                    PassId = passId,
                    Visible = visible,
                    DepthTestingOverride = depthTestingOverride,
                    DepthWritingOverride = depthWritingOverride,
                    LineWidthOverride = lineWidthOverride,
                    PrepareForDraw = PrepareStreamForDraw,
                    DrawVertexCount = vertices,
                    DrawIndexCount = indices,
                };
                // If Counts ends up below the capacity the stream was built with, it is set to
                // that capacity. The draw counts are then recorded with keepCapacity true.
                Counts.Set(vertices, indices, keepCapacity);
                if (Counts.VertexCapacity < vertexCapacity || Counts.IndexCapacity < indexCapacity)
                {
                    Counts.Set(vertexCapacity, indexCapacity, false);
                }
                Counts.Set(vertices, indices, true);

                if (InteropEnabled)
                {
                    // A rebuilt stream has no interop state yet, so the backend is initialised
                    // again for it.
                    _interopBackend.Initialize(this);
                }
            }
            else
            {
                // Capacity is left as it is; only the draw counts and stream settings change.
                Counts.Set(vertices, indices, keepCapacity);
                Stream.Visible = visible;
                Stream.DrawModeOverride = drawMode;
                Stream.PassId = passId;
                Stream.DepthTestingOverride = depthTestingOverride;
                Stream.DepthWritingOverride = depthWritingOverride;
                Stream.LineWidthOverride = lineWidthOverride;
                Stream.DrawVertexCount = vertices;
                Stream.DrawIndexCount = indices;
            }

            // Runs on both paths so the CPU arrays always follow the capacity in Counts.
            EnsureCpuCapacity();
        }

        /// <summary>
        /// Creates or resizes both slots' GL buffers to the current capacity. This issues GL calls,
        /// so the GL context must be current. Returns false with a trace entry when there is no
        /// stream or the vertex capacity is zero.
        /// </summary>
        public bool EnsureInteropBufferTargets()
        {
            if (Stream == null || Counts.VertexCapacity <= 0)
            {
                AppendDebugTrace($"EnsureInteropBufferTargets fail stream={(Stream == null ? 0 : 1)} vertexCap={Counts.VertexCapacity}");
                return false;
            }

            lock (_interopGate)
            {
                // Slot sizes follow the capacity in Counts, not the current draw counts.
                var positionFloats = Counts.CapacityPositionFloatCount;
                var normalFloats = Counts.CapacityNormalFloatCount;
                var colorFloats = Counts.CapacityColorFloatCount;
                for (int slotIndex = 0; slotIndex < _interopSlots.Length; slotIndex++)
                {
                    EnsureInteropSlot(_interopSlots[slotIndex], positionFloats, normalFloats, colorFloats);
                }

                // Only the vertex buffers are checked here; a slot whose normal or color byte
                // count was zero has no buffer for that channel.
                var ok = _interopSlots[0].VertexVbo != 0U && _interopSlots[1].VertexVbo != 0U;
                AppendDebugTrace($"EnsureInteropBufferTargets {(ok ? "ok" : "fail")} slot0={_interopSlots[0].VertexVbo}/{_interopSlots[0].NormalVbo}/{_interopSlots[0].ColorVbo} slot1={_interopSlots[1].VertexVbo}/{_interopSlots[1].NormalVbo}/{_interopSlots[1].ColorVbo}");
                return ok;
            }
        }

        /// <summary>
        /// The out values are zeroed first, so a false return never hands out stale names; a true
        /// return needs all three names.
        /// </summary>
        public bool TryGetInteropSlotBuffers(int slotIndex, out uint vertexVbo, out uint normalVbo, out uint colorVbo)
        {
            lock (_interopGate)
            {
                vertexVbo = 0U;
                normalVbo = 0U;
                colorVbo = 0U;
                if (slotIndex < 0 || slotIndex >= _interopSlots.Length)
                    return false;

                var slot = _interopSlots[slotIndex];
                if (slot == null)
                    return false;

                vertexVbo = slot.VertexVbo;
                normalVbo = slot.NormalVbo;
                colorVbo = slot.ColorVbo;
                return vertexVbo != 0U && normalVbo != 0U && colorVbo != 0U;
            }
        }

        /// <summary>
        /// Picks the slot that is not at the front as the write target and hands out frameId =
        /// published + 1; for example, front 0 and published 4 give slot 1 and frame 5. It fails
        /// without changing state when either slot's vertex buffer is missing or the back slot
        /// lacks any buffer.
        /// </summary>
        public bool TryBeginInteropWrite(out int slotIndex, out uint vertexVbo, out uint normalVbo, out uint colorVbo, out long frameId)
        {
            lock (_interopGate)
            {
                slotIndex = -1;
                vertexVbo = 0U;
                normalVbo = 0U;
                colorVbo = 0U;
                frameId = 0L;

                if (_interopSlots[0].VertexVbo == 0U || _interopSlots[1].VertexVbo == 0U)
                {
                    AppendDebugTrace($"TryBeginInteropWrite fail slots-unprimed slot0={_interopSlots[0].VertexVbo}/{_interopSlots[0].NormalVbo}/{_interopSlots[0].ColorVbo} slot1={_interopSlots[1].VertexVbo}/{_interopSlots[1].NormalVbo}/{_interopSlots[1].ColorVbo}");
                    return false;
                }

                var candidate = _frontSlotIndex == 0 ? 1 : 0;
                var slot = _interopSlots[candidate];
                if (slot.VertexVbo == 0U || slot.NormalVbo == 0U || slot.ColorVbo == 0U)
                {
                    AppendDebugTrace($"TryBeginInteropWrite fail candidate={candidate} vbo={slot.VertexVbo}/{slot.NormalVbo}/{slot.ColorVbo}");
                    return false;
                }

                // Recorded so CompleteInteropWrite can clear it; only a matching slot index clears
                // it.
                _writingSlotIndex = candidate;
                slotIndex = candidate;
                vertexVbo = slot.VertexVbo;
                normalVbo = slot.NormalVbo;
                colorVbo = slot.ColorVbo;
                frameId = _publishedFrameId + 1L;
                AppendDebugTrace($"TryBeginInteropWrite ok candidate={candidate} frame={frameId} front={_frontSlotIndex} ready={_readySlotIndex} displayed={_displayedFrameId}");
                return true;
            }
        }

        /// <summary>
        /// Must follow TryBeginInteropWrite, using the values it returned. On success the written
        /// slot becomes ready, its frame becomes the published one, and the stale-frame hold budget
        /// restarts. On failure only the writing mark is cleared, so the previous ready and
        /// published frames stay.
        /// </summary>
        public void CompleteInteropWrite(int slotIndex, long frameId, bool success)
        {
            lock (_interopGate)
            {
                if (_writingSlotIndex == slotIndex)
                {
                    _writingSlotIndex = -1;
                }

                if (!success)
                {
                    AppendDebugTrace($"CompleteInteropWrite fail slot={slotIndex} frame={frameId}");
                    return;
                }

                _readySlotIndex = slotIndex;
                _readyFrameId = frameId;
                _publishedFrameId = frameId;
                ResetStaleFrameHold();
                AppendDebugTrace($"CompleteInteropWrite ok slot={slotIndex} readyFrame={_readyFrameId} publishedFrame={_publishedFrameId}");
            }
        }

        /// <summary>
        /// Promotes the ready slot to the front when its frame is newer than the displayed one;
        /// ready 5 over displayed 4 swaps, but ready 4 over displayed 4 does not. With nothing
        /// newer, it still reattaches the current front once any frame has been shown, so the
        /// stream keeps pointing at slot buffers. Before the first frame it attaches nothing.
        /// </summary>
        public bool TrySwapToReadyBuffer()
        {
            lock (_interopGate)
            {
                if (_readySlotIndex < 0 || _readyFrameId <= _displayedFrameId)
                {
                    if (_displayedFrameId > 0)
                    {
                        AttachSlot_NoLock(_frontSlotIndex);
                    }
                    return false;
                }

                _frontSlotIndex = _readySlotIndex;
                _displayedFrameId = _readyFrameId;
                // Clearing the ready index keeps the same frame from being swapped in twice.
                _readySlotIndex = -1;
                AttachSlot_NoLock(_frontSlotIndex);
                LastPrepareSucceeded = true;
                LastStatus = $"Display buffer swapped -> {_frontSlotIndex} (frame {_displayedFrameId})";
                LogStateChangeIfNeeded();
                return true;
            }
        }

        /// <summary>
        /// Does nothing until a frame has been displayed, so a slot that was never written is not
        /// attached.
        /// </summary>
        public void AttachFrontBufferForDraw()
        {
            lock (_interopGate)
            {
                if (_displayedFrameId <= 0)
                {
                    return;
                }

                AttachSlot_NoLock(_frontSlotIndex);
            }
        }

        /// <summary>
        /// Forwards the compute-ready signal to the backend; with interop disabled nothing is sent.
        /// </summary>
        public void NotifyInteropComputeReady()
        {
            if (!InteropEnabled)
                return;

            _interopBackend.NotifyComputeReady(this);
        }

        /// <summary>
        /// Read under the lock because EnsureInteropSlot, the reset paths and the prime calls all
        /// change the flag.
        /// </summary>
        public bool NeedsInteropPrime
        {
            get
            {
                lock (_interopGate)
                {
                    return _interopPrimeDirty;
                }
            }
        }

        /// <summary>
        /// Forces the next draw preparation to prime again; the optional reason is added to the
        /// trace.
        /// </summary>
        public void MarkInteropPrimeDirty(string reason = null)
        {
            lock (_interopGate)
            {
                _interopPrimeDirty = true;
            }
            if (!string.IsNullOrWhiteSpace(reason))
            {
                AppendDebugTrace("PrimeDirty:" + reason);
            }
        }

        /// <summary>
        /// Called only after the backend reports a successful prime.
        /// </summary>
        public void RecordInteropPrimeCompleted()
        {
            lock (_interopGate)
            {
                _interopPrimeDirty = false;
            }
        }

        /// <summary>
        /// Only counts the request. The copy happens later, when
        /// TryServicePendingInteropPublishOnGlThread runs during draw preparation.
        /// </summary>
        public void MarkInteropPublishPending(string detail = null)
        {
            lock (_interopGate)
            {
                _pendingPublishRequestId++;
                LastStatus = string.IsNullOrWhiteSpace(detail) ? $"Pending GL-thread interop publish (request {_pendingPublishRequestId})" : detail;
                AppendDebugTrace($"PendingPublish request={_pendingPublishRequestId}");
                LogStateChangeIfNeeded();
            }
        }

        /// <summary>
        /// Services the newest publish request on the thread running draw preparation, retrying the
        /// active request first.
        /// </summary>
        public bool TryServicePendingInteropPublishOnGlThread()
        {
            long requestId;
            lock (_interopGate)
            {
                // An active request that is still unserviced is retried before newer ones;
                // otherwise the latest pending id is taken (pending 3, serviced 1, active 0 gives
                // 3). Ids at or below serviced mean there is nothing to do.
                requestId = _activePublishRequestId > _servicedPublishRequestId ? _activePublishRequestId : _pendingPublishRequestId;
                if (requestId <= _servicedPublishRequestId)
                {
                    return false;
                }
                // Set only when no request is active, so a request being retried is not replaced
                // by a newer id.
                if (_activePublishRequestId <= _servicedPublishRequestId)
                {
                    _activePublishRequestId = requestId;
                }
            }

            AppendDebugTrace($"GLThread service pending request={requestId}");
            // The lock is released before the copy, so other threads can keep marking requests
            // while it runs.
            var ok = TryCopyToBackInteropBuffer();
            if (ok)
            {
                lock (_interopGate)
                {
                    // Max keeps serviced from moving backwards if a higher id was already
                    // recorded.
                    _servicedPublishRequestId = Math.Max(_servicedPublishRequestId, requestId);
                    if (_activePublishRequestId == requestId)
                    {
                        _activePublishRequestId = 0;
                    }
                }
                // A successful copy leaves its slot ready, so this swap normally shows it at once.
                TrySwapToReadyBuffer();
                RecordInteropInfo($"GL-thread interop publish complete (request {requestId})");
            }
            else
            {
                // When the status names a transient condition (pending, queued, in flight, waiting
                // on compute-ready), the active id is kept so the next call retries the same
                // request. Any other failure drops it, so the next call takes the latest pending
                // id.
                var statusText = LastStatus ?? string.Empty;
                if (!(statusText.IndexOf("pending", StringComparison.OrdinalIgnoreCase) >= 0 ||
                    statusText.IndexOf("queued", StringComparison.OrdinalIgnoreCase) >= 0 ||
                    statusText.IndexOf("in flight", StringComparison.OrdinalIgnoreCase) >= 0 ||
                    statusText.IndexOf("waiting on compute-ready", StringComparison.OrdinalIgnoreCase) >= 0))
                {
                    lock (_interopGate)
                    {
                        if (_activePublishRequestId == requestId)
                        {
                            _activePublishRequestId = 0;
                        }
                    }
                    AppendDebugTrace($"GLThread service pending request={requestId} failed");
                }
            }
            return ok;
        }

        /// <summary>
        /// Runs the backend copy only when interop is enabled, all four device sources are bound,
        /// and both slots have all their buffers. Each missing precondition leaves a trace entry
        /// and returns false.
        /// </summary>
        public bool TryCopyToBackInteropBuffer()
        {
            if (!InteropEnabled)
            {
                AppendDebugTrace("TryCopyToBackInteropBuffer fail interop-disabled");
                return false;
            }
            if (!HasDeviceSourceBuffers)
            {
                AppendDebugTrace($"TryCopyToBackInteropBuffer fail device-buffers pos={(DevicePositionsBuffer == null ? 0 : 1)} nrm={(DeviceNormalsBuffer == null ? 0 : 1)} col={(DeviceColorsBuffer == null ? 0 : 1)} accel={(SourceAccelerator == null ? 0 : 1)}");
                return false;
            }
            if (!HasInteropBufferTargets)
            {
                AppendDebugTrace("TryCopyToBackInteropBuffer fail interop-targets-missing");
                return false;
            }

            return _interopBackend.CopyToBackBuffer(this);
        }

        /// <summary>
        /// Called with _interopGate held. Storage is created once with the current capacities in
        /// Counts, and any newly generated buffer marks the prime dirty so PrepareStreamForDraw
        /// primes again.
        /// </summary>
        private void EnsureInteropSlot(InteropSlot slot, int posFloats, int nrmFloats, int colFloats)
        {
            var changed = false;
            if (slot.Storage == null)
            {
                slot.Storage = new StreamMeshData(Counts.VertexCapacity, Counts.IndexCapacity);
                changed = true;
            }

            // Byte sizes are float counts times four; for example, 3000 floats give 12000 bytes.
            changed |= EnsureInteropVbo(ref slot.Storage, true, posFloats * sizeof(float), ref slot.PositionFloatCapacity);
            changed |= EnsureInteropVbo(ref slot.Storage, false, nrmFloats * sizeof(float), ref slot.NormalFloatCapacity);
            changed |= EnsureInteropColorVbo(ref slot.Storage, colFloats * sizeof(float), ref slot.ColorFloatCapacity);
            if (changed)
            {
                _interopPrimeDirty = true;
            }
        }

        /// <summary>
        /// Generates a GL buffer when the name is zero and reallocates its storage with
        /// glBufferData whenever the recorded size differs. Returns true only when a new name was
        /// generated; a resize alone returns false. A non-positive byte count does nothing.
        /// </summary>
        private static bool EnsureInteropVbo(ref StreamMeshData storage, bool isVertex, int byteCount, ref int capacityBytes)
        {
            if (byteCount <= 0)
                return false;

            var changed = false;
            var vbo = isVertex ? storage.VertexVbo : storage.NormalVbo;
            if (vbo == 0U)
            {
                uint[] generated;
                ghgl.OpenGL.glGenBuffers(1, out generated);
                vbo = generated[0];
                if (isVertex)
                    storage.VertexVbo = vbo;
                else
                    storage.NormalVbo = vbo;
                // A fresh name has no storage yet, so the recorded size is reset to force the
                // allocation below.
                capacityBytes = 0;
                changed = true;
            }

            if (capacityBytes != byteCount)
            {
                ghgl.OpenGL.glBindBuffer(GlArrayBuffer, vbo);
                // A zero data pointer allocates uninitialised storage of byteCount bytes, so
                // earlier contents are discarded on every resize.
                ghgl.OpenGL.glBufferData(GlArrayBuffer, new IntPtr(byteCount), IntPtr.Zero, GlStreamDraw);
                capacityBytes = byteCount;
            }
            return changed;
        }

        /// <summary>
        /// Follows the same steps as EnsureInteropVbo, but for the color buffer name.
        /// </summary>
        private static bool EnsureInteropColorVbo(ref StreamMeshData storage, int byteCount, ref int capacityBytes)
        {
            if (byteCount <= 0)
                return false;

            var changed = false;
            var vbo = storage.ColorVbo;
            if (vbo == 0U)
            {
                uint[] generated;
                ghgl.OpenGL.glGenBuffers(1, out generated);
                vbo = generated[0];
                storage.ColorVbo = vbo;
                capacityBytes = 0;
                changed = true;
            }

            if (capacityBytes != byteCount)
            {
                ghgl.OpenGL.glBindBuffer(GlArrayBuffer, vbo);
                ghgl.OpenGL.glBufferData(GlArrayBuffer, new IntPtr(byteCount), IntPtr.Zero, GlStreamDraw);
                capacityBytes = byteCount;
            }
            return changed;
        }

        /// <summary>
        /// The caller must hold _interopGate. Points the stream's external buffers at the slot's
        /// names and clears the external triangle index buffer; an out-of-range index or a missing
        /// stream is ignored.
        /// </summary>
        private void AttachSlot_NoLock(int slotIndex)
        {
            if (Stream == null || slotIndex < 0 || slotIndex >= _interopSlots.Length)
                return;

            var slot = _interopSlots[slotIndex];
            Stream.ExternalVertexVbo = slot.VertexVbo;
            Stream.ExternalNormalVbo = slot.NormalVbo;
            Stream.ExternalColorVbo = slot.ColorVbo;
            Stream.ExternalTriangleIndexBuffer = 0U;
        }

        /// <summary>
        /// Returns to the no-frame state: front 0, no ready or writing slot, all ids 0 and the
        /// prime marked dirty. TrySwapToReadyBuffer and AttachFrontBufferForDraw then attach
        /// nothing until a new write completes.
        /// </summary>
        private void ResetInteropState()
        {
            lock (_interopGate)
            {
                _frontSlotIndex = 0;
                _readySlotIndex = -1;
                _writingSlotIndex = -1;
                _readyFrameId = 0;
                _displayedFrameId = 0;
                _publishedFrameId = 0;
                _pendingPublishRequestId = 0;
                _servicedPublishRequestId = 0;
                _activePublishRequestId = 0;
                _interopPrimeDirty = true;
            }
            LastDebugTrace = string.Empty;
        }

        /// <summary>
        /// Keeps the array for BindCpuArrays and passes it to the stream when one exists.
        /// </summary>
        public void ApplyIndices(int[] indices)
        {
            Indices = indices;
            if (Stream != null)
            {
                Stream.Indices = indices;
            }
        }

        /// <summary>
        /// Hands the current CPU arrays to the stream; this is needed after Ensure, because
        /// EnsureCpuCapacity may replace them with new arrays.
        /// </summary>
        public void BindCpuArrays()
        {
            if (Stream == null)
                return;

            Stream.Positions = Positions;
            Stream.Normals = Normals;
            Stream.Colors = Colors;
            Stream.Indices = Indices;
        }

        /// <summary>
        /// Attaches caller-provided names directly, bypassing the slots; a later swap or
        /// AttachFrontBufferForDraw overwrites them with slot names.
        /// </summary>
        public void AttachExternalGlBuffers(uint vertexVbo, uint normalVbo, uint colorVbo, uint triangleIndexBuffer = 0U)
        {
            if (Stream == null)
                return;

            Stream.ExternalVertexVbo = vertexVbo;
            Stream.ExternalNormalVbo = normalVbo;
            Stream.ExternalColorVbo = colorVbo;
            Stream.ExternalTriangleIndexBuffer = triangleIndexBuffer;
        }

        public void ClearExternalGlBuffers()
        {
            Stream?.ClearExternalGlBuffers();
        }

        /// <summary>
        /// Enabling only updates the label and status. Disabling also drops the device sources,
        /// external GL buffers and all frame and request state, so re-enabling starts unprimed and
        /// with nothing displayed.
        /// </summary>
        public void SetInteropMode(bool enabled, string status = null, string backendLabel = null)
        {
            InteropEnabled = enabled;
            if (enabled)
            {
                if (!string.IsNullOrWhiteSpace(backendLabel))
                {
                    SelectedBackendName = backendLabel;
                }
                if (!string.IsNullOrWhiteSpace(status))
                {
                    LastStatus = status;
                }
                return;
            }

            // In disabled mode the label defaults to CPU Upload and is also reported as the last
            // attempt.
            SelectedBackendName = string.IsNullOrWhiteSpace(backendLabel) ? "CPU Upload" : backendLabel;
            LastAttemptBackendName = SelectedBackendName;
            LastPrepareSucceeded = false;
            LastError = string.Empty;
            if (!string.IsNullOrWhiteSpace(status))
            {
                LastStatus = status;
            }

            DevicePositionsBuffer = null;
            DeviceNormalsBuffer = null;
            DeviceColorsBuffer = null;
            SourceAccelerator = null;

            if (Stream != null)
            {
                Stream.ClearExternalGlBuffers();
            }
            ResetInteropState();
            _interopPrimeDirty = true;
        }

        /// <summary>
        /// Binding a complete set restarts the stale-frame budget. A partial set is stored but
        /// leaves HasDeviceSourceBuffers false, which blocks copying and priming.
        /// </summary>
        public void BindDeviceSourceBuffers(object devicePositionsBuffer, object deviceNormalsBuffer, object deviceColorsBuffer, object sourceAccelerator)
        {
            DevicePositionsBuffer = devicePositionsBuffer;
            DeviceNormalsBuffer = deviceNormalsBuffer;
            DeviceColorsBuffer = deviceColorsBuffer;
            SourceAccelerator = sourceAccelerator;
            if (HasDeviceSourceBuffers)
            {
                ResetStaleFrameHold();
                RecordInteropInfo("Device source buffers bound");
            }
            else
            {
                RecordInteropInfo("Device source buffers incomplete");
            }
        }

        /// <summary>
        /// Ignored while interop is disabled, so the label set by SetInteropMode stays.
        /// </summary>
        public void RecordBackendSelected(string backendName)
        {
            if (!InteropEnabled)
                return;
            SelectedBackendName = string.IsNullOrWhiteSpace(backendName) ? "Unknown" : backendName;
            LogStateChangeIfNeeded();
        }

        /// <summary>
        /// Marks a new attempt: counts it, clears the success, error and copy-path fields, and
        /// restarts the debug trace with the attempt number.
        /// </summary>
        public void RecordInteropAttempt(string backendName, string detail = null)
        {
            LastAttemptBackendName = string.IsNullOrWhiteSpace(backendName) ? SelectedBackendName : backendName;
            InteropAttemptCount++;
            LastPrepareSucceeded = false;
            LastStatus = string.IsNullOrWhiteSpace(detail) ? "Attempting interop" : detail;
            LastError = string.Empty;
            RecordInteropCopyPath(string.Empty, IntPtr.Zero, IntPtr.Zero, false, false, false);
            ResetDebugTrace($"Attempt#{InteropAttemptCount}:{LastStatus}");
            LogStateChangeIfNeeded();
        }

        /// <summary>
        /// Sets success and clears the error; the trace keeps growing from the attempt's start.
        /// </summary>
        public void RecordInteropSuccess(string backendName, string detail)
        {
            LastAttemptBackendName = string.IsNullOrWhiteSpace(backendName) ? SelectedBackendName : backendName;
            LastPrepareSucceeded = true;
            InteropSuccessCount++;
            LastStatus = string.IsNullOrWhiteSpace(detail) ? "Interop active" : detail;
            LastError = string.Empty;
            AppendDebugTrace("Success:" + LastStatus);
            LogStateChangeIfNeeded();
        }

        /// <summary>
        /// LastError takes the exception's type and message when an exception is given; otherwise
        /// it repeats the status.
        /// </summary>
        public void RecordInteropFallback(string backendName, string reason, Exception ex = null)
        {
            LastAttemptBackendName = string.IsNullOrWhiteSpace(backendName) ? SelectedBackendName : backendName;
            LastPrepareSucceeded = false;
            InteropFallbackCount++;
            LastStatus = string.IsNullOrWhiteSpace(reason) ? "CPU upload fallback" : reason;
            LastError = ex == null ? LastStatus : ex.GetType().Name + ": " + ex.Message;
            AppendDebugTrace("Fallback:" + LastStatus + (ex == null ? string.Empty : " ex=" + ex.GetType().Name));
            LogStateChangeIfNeeded();
        }

        /// <summary>
        /// A blank detail leaves the status and trace untouched.
        /// </summary>
        public void RecordInteropInfo(string detail)
        {
            LastStatus = string.IsNullOrWhiteSpace(detail) ? LastStatus : detail;
            if (string.IsNullOrWhiteSpace(detail))
                return;
            AppendDebugTrace("Info:" + detail);
            LogStateChangeIfNeeded();
        }

        public void RecordInteropCopyPath(string copyPath, IntPtr computeStreamPtr, IntPtr interopCopyStreamPtr, bool usedDefaultStream, bool usedFallbackThisFrame, bool waitedOnDefaultStream)
        {
            LastCopyPath = copyPath ?? string.Empty;
            LastComputeStreamPtr = computeStreamPtr;
            LastInteropCopyStreamPtr = interopCopyStreamPtr;
            LastUsedDefaultStream = usedDefaultStream;
            LastUsedFallbackThisFrame = usedFallbackThisFrame;
            LastWaitedOnDefaultStream = waitedOnDefaultStream;
        }

        /// <summary>
        /// The detailed summary shows these values rounded to two decimals, and the byte count goes
        /// through FormatBytes.
        /// </summary>
        public void RecordPrepareTiming(double totalMs, double mapMs, double copyMs, double syncMs, double unmapMs, long bytes)
        {
            LastPrepareTotalMs = totalMs;
            LastPrepareMapMs = mapMs;
            LastPrepareCopyMs = copyMs;
            LastPrepareSyncMs = syncMs;
            LastPrepareUnmapMs = unmapMs;
            LastPrepareBytes = bytes;
        }

        /// <summary>
        /// Scales by 1024 up to GiB and prints up to two decimals; for example, 1536 becomes
        /// 1.5KiB. Zero or a negative value gives 0B.
        /// </summary>
        private static string FormatBytes(long bytes)
        {
            if (bytes <= 0)
                return "0B";

            double value = bytes;
            string[] units = { "B", "KiB", "MiB", "GiB" };
            int index = 0;
            while (value >= 1024.0 && index < units.Length - 1)
            {
                value /= 1024.0;
                index++;
            }

            return string.Format("{0:0.##}{1}", Math.Round(value, 2), units[index]);
        }

        /// <summary>
        /// Returns the label and value on one line when together they fit within width. Otherwise
        /// each ' -&gt; ' step of the value starts a new indented line. A blank value yields an
        /// empty string.
        /// </summary>
        private static string WrapLabelValue(string label, string value, int width = 96, string indent = "    ")
        {
            if (string.IsNullOrWhiteSpace(value))
                return string.Empty;

            var text = value.Trim();
            var prefix = label ?? string.Empty;
            if (prefix.Length + text.Length <= width)
                return prefix + text;

            var wrapped = text.Replace(" -> ", "\n" + indent + "-> ");
            return prefix + string.Join("\n", wrapped.Split(new[] { '\n' }, StringSplitOptions.None));
        }

        /// <summary>
        /// Returns one line with the name, mode and backend; detailed adds timings, buffer and
        /// request ids, counters, status, error and trace.
        /// </summary>
        public string GetInteropSummary(bool detailed)
        {
            var mode = InteropActive ? "Interop" : "CPU";
            // Falls back to the last attempted backend, then to a label chosen by whether interop
            // is enabled.
            var backend = !string.IsNullOrWhiteSpace(SelectedBackendName) ? SelectedBackendName : LastAttemptBackendName;
            if (string.IsNullOrWhiteSpace(backend))
            {
                backend = InteropEnabled ? "Pending" : "CPU Upload";
            }

            var line = Name + ": " + mode + " [" + backend + "]";
            if (!detailed)
            {
                return line;
            }

            return line +
                   $"\n  -> Present: {Math.Round(LastPrepareTotalMs, 2):0.##}ms | Map: {Math.Round(LastPrepareMapMs, 2):0.##}ms | Copy: {Math.Round(LastPrepareCopyMs, 2):0.##}ms" +
                   $" | Sync: {Math.Round(LastPrepareSyncMs, 2):0.##}ms | Unmap: {Math.Round(LastPrepareUnmapMs, 2):0.##}ms | Bytes: {FormatBytes(LastPrepareBytes)}" +
                   $"\n  -> Front: {FrontBufferIndex} | Ready: {ReadyBufferIndex} | Frame: {PublishedFrameId} | Pending: {PendingPublishRequestId}" +
                   $" | Attempts: {InteropAttemptCount} | Success: {InteropSuccessCount} | Fallback: {InteropFallbackCount}" +
                   $"\n  -> {WrapLabelValue("Status: ", LastStatus)}" +
                   (string.IsNullOrWhiteSpace(LastError) ? string.Empty : $"\n  -> {WrapLabelValue("Error: ", LastError)}") +
                   (string.IsNullOrWhiteSpace(LastDebugTrace) ? string.Empty : $"\n  -> {WrapLabelValue("Debug: ", LastDebugTrace)}");
        }

        /// <summary>
        /// Starts a fresh trace, which is empty when no initial detail is given.
        /// </summary>
        private void ResetDebugTrace(string initialDetail = null)
        {
            LastDebugTrace = string.IsNullOrWhiteSpace(initialDetail) ? string.Empty : initialDetail;
        }

        /// <summary>
        /// Appends with ' -&gt; ' unless the detail text already appears anywhere in the trace.
        /// Only the last 900 characters are kept, so the oldest steps are cut first.
        /// </summary>
        public void AppendDebugTrace(string detail)
        {
            if (string.IsNullOrWhiteSpace(detail))
                return;

            if (string.IsNullOrWhiteSpace(LastDebugTrace))
            {
                LastDebugTrace = detail;
            }
            else if (!LastDebugTrace.Contains(detail))
            {
                LastDebugTrace = LastDebugTrace + " -> " + detail;
            }

            if (LastDebugTrace.Length > 900)
            {
                LastDebugTrace = LastDebugTrace.Substring(LastDebugTrace.Length - 900, 900);
            }
        }

        /// <summary>
        /// Builds a signature from the status fields and stores it when it differs from the
        /// previous one; an identical state returns early.
        /// </summary>
        private void LogStateChangeIfNeeded()
        {
            var signature = string.Join("|",
                Name,
                SelectedBackendName ?? string.Empty,
                LastAttemptBackendName ?? string.Empty,
                LastPrepareSucceeded ? "1" : "0",
                LastStatus ?? string.Empty,
                LastError ?? string.Empty,
                InteropEnabled ? "1" : "0");

            if (string.Equals(_lastLoggedStateSignature, signature, StringComparison.Ordinal))
                return;

            _lastLoggedStateSignature = signature;
        }

        /// <summary>
        /// Also resets slot and frame state, so the next interop frame must be written and swapped
        /// afresh.
        /// </summary>
        public void ClearDeviceSourceBuffers()
        {
            DevicePositionsBuffer = null;
            DeviceNormalsBuffer = null;
            DeviceColorsBuffer = null;
            SourceAccelerator = null;
            LastPrepareSucceeded = false;
            _interopPrimeDirty = true;
            ResetInteropState();
            if (InteropEnabled)
            {
                RecordInteropInfo("No device buffers bound");
            }
        }

        /// <summary>
        /// Called after a successful write, a complete device binding, and Hide.
        /// </summary>
        public void ResetStaleFrameHold()
        {
            _staleFrameHoldCount = 0;
        }

        /// <summary>
        /// Lets a visible stream with something to draw keep its previous buffers for up to
        /// maxFrames consecutive calls. With a budget of 3, calls return true with (1/3), (2/3) and
        /// (3/3), then false until ResetStaleFrameHold. Success is reported only if external
        /// buffers are still attached.
        /// </summary>
        public bool TryHoldPreviousFrame(string detail, int maxFrames = -1)
        {
            if (maxFrames < 0)
                maxFrames = TransientHoldBudget;
            if (Stream == null || !Stream.Visible)
                return false;
            if (!(Stream.DrawVertexCount > 0 || Stream.DrawIndexCount > 0))
                return false;
            if (_staleFrameHoldCount >= maxFrames)
                return false;

            _staleFrameHoldCount++;
            LastPrepareSucceeded = HasExternalGlBuffers;
            LastStatus = string.IsNullOrWhiteSpace(detail) ? $"Holding previous frame ({_staleFrameHoldCount}/{maxFrames})" : $"{detail} ({_staleFrameHoldCount}/{maxFrames})";
            // Replaces the constructor's None placeholder so the summary names a backend.
            if (string.IsNullOrWhiteSpace(LastAttemptBackendName) || LastAttemptBackendName == "None")
            {
                LastAttemptBackendName = SelectedBackendName;
            }
            LogStateChangeIfNeeded();
            return true;
        }

        /// <summary>
        /// Sets the stream's dirty flags for the chosen channels; with no stream there is nothing
        /// to mark.
        /// </summary>
        public void MarkDirty(bool positions = true, bool normals = true, bool colors = true)
        {
            if (Stream == null)
                return;
            if (positions)
                Stream.PositionsDirty = true;
            if (normals)
                Stream.NormalsDirty = true;
            if (colors)
                Stream.ColorsDirty = true;
        }

        /// <summary>
        /// Stops drawing without releasing buffers: draw counts are zeroed, external buffers are
        /// cleared, and the hold budget is fresh for the next show.
        /// </summary>
        public void Hide()
        {
            ResetStaleFrameHold();
            if (Stream != null)
            {
                Stream.Visible = false;
                Stream.DrawVertexCount = 0;
                Stream.DrawIndexCount = 0;
            }
            ClearExternalGlBuffers();
        }

        /// <summary>
        /// Order matters here. The backend releases first, while the slot names are still set. The
        /// names and capacities are then zeroed so EnsureInteropVbo generates new buffers, and the
        /// stream is hidden with its device sources and frame state cleared.
        /// </summary>
        public void ReleaseGlResources()
        {
            _interopBackend.Release(this);

            lock (_interopGate)
            {
                for (int slotIndex = 0; slotIndex < _interopSlots.Length; slotIndex++)
                {
                    var slot = _interopSlots[slotIndex];
                    if (slot.Storage != null)
                    {
                        slot.Storage.VertexVbo = 0U;
                        slot.Storage.NormalVbo = 0U;
                        slot.Storage.ColorVbo = 0U;
                    }
                    slot.PositionFloatCapacity = 0;
                    slot.NormalFloatCapacity = 0;
                    slot.ColorFloatCapacity = 0;
                }
            }
            if (Stream != null)
            {
                Stream.ClearExternalGlBuffers();
                Stream.VertexVbo = 0U;
                Stream.NormalVbo = 0U;
                Stream.ColorVbo = 0U;
                Stream.TriangleIndexBuffer = 0U;
                Stream.Visible = false;
            }

            ResetInteropState();
            _interopPrimeDirty = true;
            ClearDeviceSourceBuffers();
        }

        /// <summary>
        /// With interop disabled, it clears the external buffers so the CPU arrays are used.
        /// Otherwise it ensures the slot buffers, primes them if dirty and device sources exist,
        /// services any pending publish, and then asks the backend to prepare.
        /// </summary>
        private void PrepareStreamForDraw(StreamMeshData stream)
        {
            if (stream == null)
                return;

            if (!InteropEnabled)
            {
                stream.ClearExternalGlBuffers();
                return;
            }

            EnsureInteropBufferTargets();
            // Priming needs device sources; without them the dirty flag stays set for a later
            // draw.
            if (HasDeviceSourceBuffers && NeedsInteropPrime)
            {
                if (_interopBackend.PrimeInteropResources(this))
                {
                    RecordInteropPrimeCompleted();
                }
            }

            // Servicing happens before the backend prepares, so a completed publish is already
            // swapped to the front.
            if (HasPendingInteropPublishRequest)
            {
                TryServicePendingInteropPublishOnGlThread();
            }

            // On backend failure the previous frame is held while the budget lasts. After that,
            // the external buffers are cleared, and a fallback is recorded only if no other status
            // already explains the failure.
            if (!_interopBackend.PrepareForDraw(this))
            {
                if (TryHoldPreviousFrame("Holding previous frame (interop pending)"))
                    return;

                stream.ClearExternalGlBuffers();
                if (string.IsNullOrWhiteSpace(LastStatus) || LastStatus == "Attempting interop")
                {
                    RecordInteropFallback(SelectedBackendName, "CPU upload fallback");
                }
            }
        }

        /// <summary>
        /// Reallocates any array whose length differs from the capacity in Counts; a new array
        /// starts zeroed and the earlier contents are lost.
        /// </summary>
        private void EnsureCpuCapacity()
        {
            var positionFloats = Counts.CapacityPositionFloatCount;
            var normalFloats = Counts.CapacityNormalFloatCount;
            var colorFloats = Counts.CapacityColorFloatCount;
            if (Positions == null || Positions.Length != positionFloats)
                Positions = new float[positionFloats];
            if (Normals == null || Normals.Length != normalFloats)
                Normals = new float[normalFloats];
            if (Colors == null || Colors.Length != colorFloats)
                Colors = new float[colorFloats];
        }
    }
}
