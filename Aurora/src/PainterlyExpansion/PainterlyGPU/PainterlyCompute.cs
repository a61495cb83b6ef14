/*
 * Drives the GPU side of a painterly mesh editor through ILGPU. Each method uploads its per-call
 * data, launches kernels from a kernel cluster or a user-input kernel set against buffers owned by
 * the attached painterlyMesh, synchronizes, and optionally reads results back to host arrays.
 * State objects are created lazily, stored on that mesh and reused across calls: search list,
 * dirty-vertex buffers, dense preview, developability and sharp-edge state. A user-input pass
 * fills the device move list with BuildMoveVertexIndices, which CalculateVectors and
 * GatherDirtyVertexData then consume. Several methods also write the static PainterlyBehaviors
 * mesh copy, overlay arrays and timing text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using ILGPU;
using ILGPU.Runtime;
using Aurora;
using Aurora.Utilities;
using Aurora.PainterlyGPU;
using Aurora.PainterlyTypes;
using Aurora.PainterlyTypes.PainterlyMeshTypes.Behaviour;
using Aurora.PainterlyTypes.PainterlyMeshTypes.SpatialSearch;
using Aurora.PainterlyTypes.PainterlyMeshTypes.UserInput;
using PainterlyExpansion.PainterlyTypes;

namespace PainterlyExpansion.PainterlyGPU
{
    /// <summary>
    /// Holds an accelerator reference and the two Eulerian solvers, and runs kernel launches
    /// against the mesh buffers. Disposing it releases the mesh and both solvers but leaves the
    /// accelerator itself alone.
    /// </summary>
    public class PainterlyCompute : IDisposable
    {
        /// <summary>
        /// Shared one-element zero array that is uploaded with CopyFromCPU to reset device-side
        /// counters before compaction. It is only ever read, so one instance serves every call.
        /// </summary>
        private static readonly int[] _zero1 = new int[1];

        /// <summary>
        /// Set once in the constructor. Every buffer allocated here and every kernel launched
        /// belongs to this accelerator, and its Synchronize is what makes device results final
        /// before host reads.
        /// </summary>
        private Accelerator accelerator;

        // ── Helper properties and methods ───────────────────────────────────────

        /// <summary>The ILGPU accelerator used for this instance.</summary>
        public Accelerator Accelerator => accelerator;

        /// <summary>
        /// Mesh whose device buffers nearly every method reads and writes. It must be assigned
        /// before those methods run, and DisposeWithReport disposes it and sets it to null.
        /// </summary>
        public PainterlyMesh painterlyMesh;

        /// <summary>
        /// Timing outputs overwritten by UpdateVecs and by the kernel-cluster CalculateVectors
        /// overload. UpdateVecs stores whole milliseconds, while the other overload stores
        /// fractional milliseconds rounded to two places.
        /// </summary>
        public double deviceTime;
        public double kernelTime;
        public string kernelDescription;
        /// <summary>
        /// Multi-line text filled only by the Eulerian branch of the kernel-cluster
        /// CalculateVectors. It holds the sparse solver's last brick counts and overflow flag.
        /// </summary>
        public string eulerianVals;
        public double searchTime;
        public double syncTime;
        public double hostTime;
        public double bendingCalcTime;
        /// <summary>
        /// Sort-time text line. The Eulerian branch writes a fixed zero, and the hash branch writes
        /// the elapsed time of the CPU radix sort.
        /// </summary>
        public string kernelSort;
        public double deviceTotalTime;
        /// <summary>
        /// Time from entry into the kernel-cluster CalculateVectors to just after the spatial hash
        /// rebuild. It is set only in the non-Eulerian folding branch.
        /// </summary>
        public double missingTime;
        /// <summary>
        /// Both solvers are created in the constructor for this accelerator. Only the sparse one is
        /// stepped in this class, and both are disposed and set to null by DisposeWithReport.
        /// </summary>
        public EulerianExpansionSolver EulerianSolver;
        public EulerianExpansionSparseSolver EulerianSparseSolver;
        /// <summary>
        /// Figures for the most recent CollectActiveVertexIndices call.
        /// ResetActiveCollectDiagnostics zeroes them at the start of each call, and the total is
        /// the sum of the four stage times.
        /// </summary>
        public double ActiveCollectFlagTimeMs { get; private set; }
        public double ActiveCollectCompactTimeMs { get; private set; }
        public double ActiveCollectSyncTimeMs { get; private set; }
        public double ActiveCollectReadbackTimeMs { get; private set; }
        public double ActiveCollectTotalTimeMs { get; private set; }
        public int ActiveCollectVertexCount { get; private set; }
        public int ActiveCollectResultCount { get; private set; }
        /// <summary>
        /// Figures for the most recent dense preview update, all written together by
        /// RecordDensePreviewDiagnostics. The mode reads None until the first update has run.
        /// </summary>
        public bool DensePreviewLastCopyToCpu { get; private set; }
        public int DensePreviewLastVertexCount { get; private set; }
        public int DensePreviewLastDirtyCount { get; private set; }
        public double DensePreviewKernelTimeMs { get; private set; }
        public double DensePreviewSyncTimeMs { get; private set; }
        public double DensePreviewCopyTimeMs { get; private set; }
        public double DensePreviewTotalTimeMs { get; private set; }
        public string DensePreviewLastMode { get; private set; } = "None";
        public string DensePreviewLastCallerTag { get; private set; } = string.Empty;

        /// <summary>
        /// Stores the accelerator and builds both Eulerian solvers on it, so the solver buffers and
        /// this instance share one device.
        /// </summary>
        public PainterlyCompute(Accelerator accel)
        {
            accelerator = accel;
            EulerianSolver = new EulerianExpansionSolver(accelerator);
            EulerianSparseSolver = new EulerianExpansionSparseSolver(accelerator);
        }

        /// <summary>
        /// Tears down owned GPU state in a fixed order: mesh, then dense solver, then sparse
        /// solver. Each step is timed with whole-millisecond Stopwatch readings, and each reference
        /// is set to null afterwards. A repeated call therefore finds nothing to dispose and
        /// reports near-zero times.
        /// </summary>
        internal PainterlyComputeDisposeReport DisposeWithReport()
        {
            PainterlyComputeDisposeReport report = new PainterlyComputeDisposeReport();
            Stopwatch total = Stopwatch.StartNew();
            Stopwatch sw = Stopwatch.StartNew();

            // The mesh produces its own nested report. When the mesh is already null, that part of
            // the report keeps its default and only the timing is recorded.
            if (painterlyMesh != null)
                report.PainterlyMeshReport = painterlyMesh.DisposeWithReport();
            painterlyMesh = null;
            sw.Stop();
            report.PainterlyMeshMs = sw.ElapsedMilliseconds;

            sw.Restart();
            EulerianSolver?.Dispose();
            EulerianSolver = null;
            sw.Stop();
            report.EulerianSolverMs = sw.ElapsedMilliseconds;

            sw.Restart();
            EulerianSparseSolver?.Dispose();
            EulerianSparseSolver = null;
            sw.Stop();
            report.EulerianSparseSolverMs = sw.ElapsedMilliseconds;

            total.Stop();
            report.TotalMs = total.ElapsedMilliseconds;
            return report;
        }

        /// <summary>
        /// Dispose discards the report. Call DisposeWithReport directly when the per-stage timings
        /// are wanted.
        /// </summary>
        public void Dispose()
        {
            DisposeWithReport();
        }

        /// <summary>
        /// Records the new vertex count first and zeroes every other figure, so results of the
        /// previous collection never mix with the new one. BuildActiveCollectDiagnostics stays
        /// empty while the count is zero or less.
        /// </summary>
        private void ResetActiveCollectDiagnostics(int vertexCount)
        {
            ActiveCollectVertexCount = vertexCount;
            ActiveCollectResultCount = 0;
            ActiveCollectFlagTimeMs = 0d;
            ActiveCollectCompactTimeMs = 0d;
            ActiveCollectSyncTimeMs = 0d;
            ActiveCollectReadbackTimeMs = 0d;
            ActiveCollectTotalTimeMs = 0d;
        }

        /// <summary>
        /// Turns a blank mode into None and a null caller tag into an empty string, then stores the
        /// total as the sum of the three stages. For example, kernel 0.12, sync 1.50 and copy 0
        /// give a total of 1.62 ms.
        /// </summary>
        private void RecordDensePreviewDiagnostics(string mode, string callerTag, bool copyToCpu, int vertexCount, int dirtyCount, double kernelMs, double syncMs, double copyMs)
        {
            DensePreviewLastMode = string.IsNullOrWhiteSpace(mode) ? "None" : mode;
            DensePreviewLastCallerTag = callerTag ?? string.Empty;
            DensePreviewLastCopyToCpu = copyToCpu;
            DensePreviewLastVertexCount = vertexCount;
            DensePreviewLastDirtyCount = dirtyCount;
            DensePreviewKernelTimeMs = kernelMs;
            DensePreviewSyncTimeMs = syncMs;
            DensePreviewCopyTimeMs = copyMs;
            DensePreviewTotalTimeMs = kernelMs + syncMs + copyMs;
        }

        /// <summary>
        /// Returns an empty string until a collection with a positive vertex count has run.
        /// Otherwise it formats each time rounded to two decimals, plus the result count over the
        /// vertex count, such as result 340/5000.
        /// </summary>
        public string BuildActiveCollectDiagnostics()
        {
            if (ActiveCollectVertexCount <= 0) return string.Empty;

            return string.Format(
                "ActiveIndexCollect: {0}ms (flag {1}ms, compact {2}ms, sync {3}ms, readback {4}ms, result {5}/{6})",
                System.Math.Round(ActiveCollectTotalTimeMs, 2),
                System.Math.Round(ActiveCollectFlagTimeMs, 2),
                System.Math.Round(ActiveCollectCompactTimeMs, 2),
                System.Math.Round(ActiveCollectSyncTimeMs, 2),
                System.Math.Round(ActiveCollectReadbackTimeMs, 2),
                ActiveCollectResultCount,
                ActiveCollectVertexCount);
        }

        /// <summary>
        /// Returns an empty string when no preview has run or the total time is zero. A dirty count
        /// of zero, which the full update always records, prints as full, and a blank caller tag
        /// prints as unknown.
        /// </summary>
        public string BuildDensePreviewDiagnostics()
        {
            if (DensePreviewLastVertexCount <= 0 || DensePreviewTotalTimeMs <= 0d) return string.Empty;

            string dirtyText = DensePreviewLastDirtyCount > 0 ? DensePreviewLastDirtyCount.ToString() : "full";
            string callerText = string.IsNullOrWhiteSpace(DensePreviewLastCallerTag) ? "unknown" : DensePreviewLastCallerTag;
            return string.Format(
                "DensePreview {0}: {1}ms (kernel {2}ms, sync {3}ms, cpuCopy {4}ms, copyToCpu {5}, dirty {6}, verts {7}, caller {8})",
                DensePreviewLastMode,
                System.Math.Round(DensePreviewTotalTimeMs, 2),
                System.Math.Round(DensePreviewKernelTimeMs, 2),
                System.Math.Round(DensePreviewSyncTimeMs, 2),
                System.Math.Round(DensePreviewCopyTimeMs, 2),
                DensePreviewLastCopyToCpu,
                dirtyText,
                DensePreviewLastVertexCount,
                callerText);
        }

        /// <summary>
        /// Round-trips an array through the UpdateVecs kernel. It uploads the array to a fresh
        /// device buffer, loads the kernel, launches it over every element and synchronizes. It
        /// then reads the whole buffer back into a new array and disposes the buffer, so callers
        /// must use the returned array.
        /// </summary>
        public Vector3[] UpdateVecs(Vector3[] vecs)
        {
            Stopwatch watch = new Stopwatch();
            watch.Start();
            var currentVecsView = accelerator.Allocate1D(vecs);
            watch.Stop();
            deviceTime = watch.ElapsedMilliseconds;
            watch.Reset();


            watch.Start();
            // The kernel is loaded on every call, and the cost of that load is what kernelTime
            // records.
            var basic = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<Vector3>>(PainterlyKernel.UpdateVecs);
            watch.Stop();
            kernelTime = watch.ElapsedMilliseconds;
            watch.Reset();

            // ILGPU launches run asynchronously, so searchTime here measures only the launch. The
            // kernel's actual execution is absorbed into syncTime by the Synchronize that follows.
            watch.Start();
            basic(vecs.Length, currentVecsView.View);
            watch.Stop();

            searchTime = watch.ElapsedMilliseconds;
            watch.Reset();
            watch.Start();
            accelerator.Synchronize();
            watch.Stop();

            syncTime = watch.ElapsedMilliseconds;
            watch.Reset();
            watch.Start();

            // hostTime covers this device-to-host copy into a newly created array, which replaces
            // the local reference to the input.
            vecs = currentVecsView.GetAsArray1D();
            watch.Stop();
            hostTime = watch.ElapsedMilliseconds;

            currentVecsView.Dispose();

            return vecs;
        }

        /// <summary>
        /// Recomputes face normals for all faces, vertex normals for the listed active vertices,
        /// and a compacted list of flagged faces, all on the device. Face normals must come first
        /// because the vertex kernel reads deviceFaceNormals. The active vertex list goes into a
        /// temporary buffer that is disposed at the end.
        /// </summary>
        public void CalculateNormals(PainterlyKernelCluster pK, int[] activeVerts, bool copyToCpu = true)
        {
            // Reset face count
            painterlyMesh.FaceNormals.deviceActiveFaceCount.CopyFromCPU(_zero1);

            // The face count is taken from the length of the host face-normal array. It serves as
            // the launch size for the compaction kernel, and the face-normal kernel is launched
            // with the same length.
            int faceCount = painterlyMesh.FaceNormals.hostFaceNormals.Length;

            var activeView = accelerator.Allocate1D(activeVerts);

            // Reset counter
            painterlyMesh.FaceNormals.deviceActiveFaceCount.CopyFromCPU(new int[1]);

            // Compute face normals
            pK.FaceNormalKernel(
                painterlyMesh.FaceNormals.hostFaceNormals.Length,
                painterlyMesh.Faces.deviceFaces.View,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.FaceNormals.deviceFaceNormals.View,
                painterlyMesh.Normals.deviceVertexNormalFlags.View,
                painterlyMesh.FaceNormals.deviceFaceFlags.View
            );

            // Launched over the active vertex list only, so vertex normals outside that list keep
            // their previous device values. It receives the connected-face table and the face
            // normals just written, which is why it must follow the face kernel on the same
            // stream.
            pK.VertexNormalKernel(
                activeVerts.Length,
                activeView.View,
                painterlyMesh.Vertices.deviceConnectedFaces.View,
                painterlyMesh.FaceNormals.deviceFaceNormals.View,
                painterlyMesh.Normals.deviceVertexNormals.View
            );

            // Compact active faces
            pK.CompactActiveFaces(
                faceCount,
                painterlyMesh.FaceNormals.deviceFaceFlags.View,
                painterlyMesh.FaceNormals.deviceActiveFaceIndices.View,
                painterlyMesh.FaceNormals.deviceActiveFaceCount.View
            );

            // Synchronize waits for all three kernels before any host readback. With copyToCpu
            // false, the fresh normals stay on the device only and hostVertexNormals keeps its
            // older values.
            accelerator.Synchronize();
            if (copyToCpu)
                painterlyMesh.Normals.deviceVertexNormals.CopyToCPU(painterlyMesh.Normals.hostVertexNormals);

            // Only the temporary active-vertex buffer is freed. The active face indices and count
            // remain in the mesh's face-normal buffers for later stages.
            activeView.Dispose();
        }

        /// <summary>
        /// Repacks positions, normals and colors for every vertex into the dense preview buffers in
        /// one kernel launch. A missing kernel cluster or mesh throws. Missing vertex, normal or
        /// active-range buffers, or a vertex count of zero, return false without touching the
        /// diagnostics.
        /// </summary>
        public bool UpdateDensePreviewDisplay(PainterlyKernelCluster kernelCluster, bool usePaintShaderPreview, bool copyToCpu = true, string callerTag = null)
        {
            if (kernelCluster == null)
                throw new ArgumentNullException(nameof(kernelCluster));
            if (painterlyMesh == null)
                throw new InvalidOperationException("Painterly mesh is null.");
            if (painterlyMesh.deviceVerts == null || painterlyMesh.Normals?.deviceVertexNormals == null)
                return false;
            if (painterlyMesh.ActiveRange?.deviceActiveRange == null)
                return false;

            int vertexCount = painterlyMesh.VertexCount;
            if (vertexCount <= 0)
                return false;

            // Preview state is created on first use and passed through EnsureCapacity on later
            // calls, so repeated updates reuse the same device and host buffers.
            if (painterlyMesh.DensePreview == null)
                painterlyMesh.DensePreview = new DensePreviewDisplayState(vertexCount, accelerator);
            else
                painterlyMesh.DensePreview.EnsureCapacity(vertexCount, accelerator);

            Stopwatch kernelWatch = Stopwatch.StartNew();
            // Receives a fixed small float constant and the preview mode as an integer flag: 1
            // when usePaintShaderPreview is set, 0 otherwise.
            kernelCluster.PackDensePreviewKernel(
                vertexCount,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.Normals.deviceVertexNormals.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                painterlyMesh.DensePreview.devicePackedPositions.View,
                painterlyMesh.DensePreview.devicePackedNormals.View,
                painterlyMesh.DensePreview.devicePackedColors.View,
                0.000001f,
                usePaintShaderPreview ? 1 : 0);
            kernelWatch.Stop();
            // Elapsed.TotalMilliseconds keeps fractional precision. Because the launch is
            // asynchronous, kernelMs is mostly launch overhead, and the device work shows up in
            // syncMs.
            double kernelMs = kernelWatch.Elapsed.TotalMilliseconds;

            Stopwatch syncWatch = Stopwatch.StartNew();
            accelerator.Synchronize();
            syncWatch.Stop();
            double syncMs = syncWatch.Elapsed.TotalMilliseconds;

            double copyMs = 0d;
            // Copies all three packed arrays back to their host mirrors. copyMs stays zero when
            // the caller only needs the device buffers.
            if (copyToCpu)
            {
                Stopwatch copyWatch = Stopwatch.StartNew();
                painterlyMesh.DensePreview.devicePackedPositions.CopyToCPU(painterlyMesh.DensePreview.hostPackedPositions);
                painterlyMesh.DensePreview.devicePackedNormals.CopyToCPU(painterlyMesh.DensePreview.hostPackedNormals);
                painterlyMesh.DensePreview.devicePackedColors.CopyToCPU(painterlyMesh.DensePreview.hostPackedColors);
                copyWatch.Stop();
                copyMs = copyWatch.Elapsed.TotalMilliseconds;
            }

            // Records mode Full with a dirty count of zero, which BuildDensePreviewDiagnostics
            // renders as full.
            RecordDensePreviewDiagnostics("Full", callerTag, copyToCpu, vertexCount, 0, kernelMs, syncMs, copyMs);

            return true;
        }

        /// <summary>
        /// Repacks preview data only for the given dirty vertex indices. An empty or null dirty
        /// list returns false before any other check, so that case never throws, even without a
        /// kernel cluster. The remaining guards match the full update.
        /// </summary>
        public bool UpdateDensePreviewDisplayPartial(
            PainterlyKernelCluster kernelCluster,
            int[] dirtyVerts,
            bool usePaintShaderPreview,
            bool copyToCpu = false,
            string callerTag = null)
        {
            if (dirtyVerts == null || dirtyVerts.Length == 0)
                return false;

            if (kernelCluster == null)
                throw new ArgumentNullException(nameof(kernelCluster));
            if (painterlyMesh == null)
                throw new InvalidOperationException("Painterly mesh is null.");
            if (painterlyMesh.deviceVerts == null || painterlyMesh.Normals?.deviceVertexNormals == null)
                return false;
            if (painterlyMesh.ActiveRange?.deviceActiveRange == null)
                return false;

            int vertexCount = painterlyMesh.VertexCount;
            if (vertexCount <= 0)
                return false;

            if (painterlyMesh.DensePreview == null)
                painterlyMesh.DensePreview = new DensePreviewDisplayState(vertexCount, accelerator);
            else
                painterlyMesh.DensePreview.EnsureCapacity(vertexCount, accelerator);

            // The dirty index buffer is sized separately from the per-vertex buffers. If it is
            // still unavailable afterwards, the update returns false.
            painterlyMesh.DensePreview.EnsureDirtyVertexIndexCapacity(dirtyVerts.Length, accelerator);
            if (painterlyMesh.DensePreview.deviceDirtyVertexIndices == null)
                return false;

            // Uploads into the front of a reusable buffer through a subview, so the buffer may be
            // larger than this call's list. For example, 40 dirty indices fill slots 0 to 39, and
            // the kernel is launched with that same count.
            painterlyMesh.DensePreview.deviceDirtyVertexIndices.View.SubView(0, dirtyVerts.Length).CopyFromCPU(dirtyVerts);

            Stopwatch kernelWatch = Stopwatch.StartNew();
            // Launched over the dirty count, with the same per-vertex sources, packed
            // destinations, constant and mode flag as the full pack, plus the uploaded index list.
            kernelCluster.PackDensePreviewDirtyKernel(
                dirtyVerts.Length,
                painterlyMesh.DensePreview.deviceDirtyVertexIndices.View,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.Normals.deviceVertexNormals.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                painterlyMesh.DensePreview.devicePackedPositions.View,
                painterlyMesh.DensePreview.devicePackedNormals.View,
                painterlyMesh.DensePreview.devicePackedColors.View,
                0.000001f,
                usePaintShaderPreview ? 1 : 0);
            kernelWatch.Stop();
            double kernelMs = kernelWatch.Elapsed.TotalMilliseconds;

            Stopwatch syncWatch = Stopwatch.StartNew();
            accelerator.Synchronize();
            syncWatch.Stop();
            double syncMs = syncWatch.Elapsed.TotalMilliseconds;

            double copyMs = 0d;
            // Readback still copies the full packed arrays, not just the dirty entries, so copyMs
            // grows with the vertex count rather than the dirty count.
            if (copyToCpu)
            {
                Stopwatch copyWatch = Stopwatch.StartNew();
                // Intentional full readback.
                painterlyMesh.DensePreview.devicePackedPositions.CopyToCPU(painterlyMesh.DensePreview.hostPackedPositions);
                painterlyMesh.DensePreview.devicePackedNormals.CopyToCPU(painterlyMesh.DensePreview.hostPackedNormals);
                painterlyMesh.DensePreview.devicePackedColors.CopyToCPU(painterlyMesh.DensePreview.hostPackedColors);
                copyWatch.Stop();
                copyMs = copyWatch.Elapsed.TotalMilliseconds;
            }

            // Records mode Partial with the real dirty count, so the diagnostics show a number
            // instead of full.
            RecordDensePreviewDiagnostics("Partial", callerTag, copyToCpu, vertexCount, dirtyVerts.Length, kernelMs, syncMs, copyMs);

            return true;
        }

        /// <summary>
        /// Creates the mesh's search list on first use, or passes it through EnsureCapacity for
        /// requiredCount. CompactFlagsToHost and CollectActiveVertexIndices share this one state,
        /// so each overwrites what the other last compacted.
        /// </summary>
        private SearchList EnsureSearchState(int requiredCount)
        {
            if (painterlyMesh.SearchIndices == null)
                painterlyMesh.SearchIndices = new SearchList(requiredCount, accelerator);
            else
                painterlyMesh.SearchIndices.EnsureCapacity(requiredCount, accelerator);

            return painterlyMesh.SearchIndices;
        }

        /// <summary>
        /// Creates or resizes the mesh-owned dirty-vertex buffers. The move flags, move list, count
        /// and staged gather arrays live here and persist across frames.
        /// </summary>
        private DirtyVertexBuffers EnsureDirtyState(int requiredCount)
        {
            if (painterlyMesh.DirtyVertices == null)
                painterlyMesh.DirtyVertices = new DirtyVertexBuffers(requiredCount, accelerator);
            else
                painterlyMesh.DirtyVertices.EnsureCapacity(requiredCount, accelerator);

            return painterlyMesh.DirtyVertices;
        }

        /// <summary>
        /// Flags, compacts, and stores the current moved vertices into the reusable device move-index buffers.
        /// Call <see cref="ReadMoveVertexIndices"/> later only for diagnostics or tooling helpers.
        /// </summary>
        public int BuildMoveVertexIndices(UserInputKernels userInputKernels, int vertexCount, bool includeRebuildFlags)
        {
            if (userInputKernels == null)
                throw new ArgumentNullException(nameof(userInputKernels));
            // A non-positive vertex count returns 0 without touching the buffers, so the move list
            // from an earlier call stays in place.
            if (vertexCount <= 0)
                return 0;

            DirtyVertexBuffers dirtyState = EnsureDirtyState(vertexCount);
            // The move count is reset before compaction, so the value read after synchronization
            // counts only this pass.
            dirtyState.ResetCount();

            // Flags come from the active range and the vertex normal flags. The boolean reaches
            // the kernel as the integer 1 or 0.
            userInputKernels.BuildMoveVertexFlags(
                vertexCount,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                painterlyMesh.Normals.deviceVertexNormalFlags.View,
                dirtyState.deviceMoveFlags.View,
                includeRebuildFlags ? 1 : 0);

            // Turns the per-vertex flags into a list plus a count. Both stay on the device for
            // CalculateVectors and GatherDirtyVertexData to consume.
            userInputKernels.CompactIndices(
                vertexCount,
                dirtyState.deviceMoveFlags.View,
                dirtyState.deviceMoveList.View,
                dirtyState.deviceMoveCount.View);

            // Synchronize runs before ReadCount, so the count copied to the host reflects the
            // finished compaction.
            accelerator.Synchronize();
            return dirtyState.ReadCount();
        }

        /// <summary>
        /// Reads back the last flagged move-index list into host memory.
        /// Use only for diagnostics or CPU-side tooling helpers. The main user-input GPU path
        /// should consume <see cref="DirtyVertexBuffers.deviceMoveList"/> directly.
        /// </summary>
        public int[] ReadMoveVertexIndices()
        {
            // Requesting a capacity of one creates the dirty buffers if they do not exist yet. On
            // an existing state, it reads whatever the last compaction left.
            return EnsureDirtyState(1).ReadActiveIndices();
        }

        /// <summary>
        /// Gathers dirty vertex positions, normals, and active-range values for the most recent
        /// device move-index list, and keeps the GPU move-index buffer alive so follow-up GPU stages
        /// can consume it without reuploading.
        /// When <paramref name="updateHostNormals"/> is true this also refreshes host vertex normals
        /// for the dirty subset. Leave it false when the caller does not need CPU-side normals.
        /// </summary>
        public void GatherDirtyVertexData(UserInputKernels userInputKernels, int dirtyCount, bool updateHostNormals)
        {
            if (userInputKernels == null)
                throw new ArgumentNullException(nameof(userInputKernels));
            // A non-positive count returns before any launch or host update.
            if (dirtyCount <= 0)
                return;

            DirtyVertexBuffers dirtyState = EnsureDirtyState(dirtyCount);

            // Gathers position, normal and active-range values for the first dirtyCount entries of
            // the device move list into the staged dirty arrays. Those arrays are then read back
            // in one batch.
            userInputKernels.GatherDirtyVertexData(
                dirtyCount,
                dirtyState.deviceMoveList.View,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.Normals.deviceVertexNormals.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                dirtyState.deviceDirtyPositions.View,
                dirtyState.deviceDirtyNormals.View,
                dirtyState.deviceDirtyActiveRange.View);

            accelerator.Synchronize();

            // The index list read back here drives the host loop, and its length replaces
            // dirtyCount. The loop therefore follows the device list's own length, not the
            // caller's number.
            int[] vertexIndices = dirtyState.ReadActiveIndices();
            dirtyCount = vertexIndices.Length;
            // Staged data is read for that many entries. Positions and normals arrive as flat
            // float arrays holding three floats per vertex.
            dirtyState.ReadStagedData(dirtyCount);

            // Writes go into the static PainterlyBehaviors mesh copy. If its gpuVerts array is
            // missing or differs in length from the device vertex buffer, the whole vertex array
            // is read back once to rebuild it.
            Vector3[] gpuVerts = PainterlyBehaviors.painterlyMesh.gpuVerts;
            if (gpuVerts == null || gpuVerts.Length != painterlyMesh.deviceVerts.Length)
            {
                PainterlyBehaviors.painterlyMesh.gpuVerts = painterlyMesh.deviceVerts.GetAsArray1D();
                gpuVerts = PainterlyBehaviors.painterlyMesh.gpuVerts;
            }
            List<float> activeRangeList = PainterlyBehaviors.painterlyMesh.activeRange;
            // A host active-range list of the wrong length is refilled with zeros at the mesh's
            // length, so the indexed writes below stay in range. A null list is skipped.
            if (activeRangeList != null && activeRangeList.Count != painterlyMesh.ActiveRange.hostActiveRange.Length)
            {
                activeRangeList.Clear();
                activeRangeList.AddRange(new float[painterlyMesh.ActiveRange.hostActiveRange.Length]);
            }

            for (int i = 0; i < dirtyCount; i++)
            {
                int vertexIndex = vertexIndices[i];
                // An index outside the host vertex array is skipped entirely, including its range
                // and normal writes.
                if (vertexIndex >= 0 && vertexIndex < gpuVerts.Length)
                {
                    // Entries use a flat stride of three, starting at i3 = i * 3, so entry 2 reads
                    // floats 6, 7 and 8.
                    int i3 = i * 3;
                    gpuVerts[vertexIndex] = new Vector3(
                        dirtyState.hostDirtyPositions[i3],
                        dirtyState.hostDirtyPositions[i3 + 1],
                        dirtyState.hostDirtyPositions[i3 + 2]);

                    // The same active-range value is written to both the mesh's host array and the
                    // static list, each guarded by its own length check.
                    float dirtyRange = dirtyState.hostDirtyActiveRange[i];
                    if (painterlyMesh.ActiveRange.hostActiveRange != null && vertexIndex < painterlyMesh.ActiveRange.hostActiveRange.Length)
                        painterlyMesh.ActiveRange.hostActiveRange[vertexIndex] = dirtyRange;
                    if (activeRangeList != null && vertexIndex < activeRangeList.Count)
                        activeRangeList[vertexIndex] = dirtyRange;

                    // Host normals are refreshed only when requested, and only when the host array
                    // exists and covers the index.
                    if (updateHostNormals &&
                        painterlyMesh.Normals.hostVertexNormals != null &&
                        vertexIndex < painterlyMesh.Normals.hostVertexNormals.Length)
                    {
                        painterlyMesh.Normals.hostVertexNormals[vertexIndex] = new Vector3(
                            dirtyState.hostDirtyNormals[i3],
                            dirtyState.hostDirtyNormals[i3 + 1],
                            dirtyState.hostDirtyNormals[i3 + 2]);
                    }
                }
            }
        }

        /// <summary>
        /// Compacts any per-vertex flag buffer into host indices, using the shared search list as
        /// scratch. A null buffer or a non-positive count returns an empty array without launching
        /// anything.
        /// </summary>
        private int[] CompactFlagsToHost(UserInputKernels userInputKernels, MemoryBuffer1D<int, Stride1D.Dense> deviceFlags, int vertexCount)
        {
            if (userInputKernels == null)
                throw new ArgumentNullException(nameof(userInputKernels));
            if (deviceFlags == null || vertexCount <= 0)
                return Array.Empty<int>();

            SearchList searchState = EnsureSearchState(vertexCount);
            // The count is reset first, so the readback includes only this compaction.
            searchState.ResetCount();
            userInputKernels.CompactIndices(
                vertexCount,
                deviceFlags.View,
                searchState.deviceSearchList.View,
                searchState.deviceSearchCount.View);

            accelerator.Synchronize();
            return searchState.ReadActiveIndices();
        }

        /// <summary>
        /// Finds the vertices flagged from the active range, compacts them and returns their
        /// indices, timing each stage into the ActiveCollect properties. A non-positive count
        /// returns an empty array before the diagnostics are reset, so the previous figures remain.
        /// </summary>
        public int[] CollectActiveVertexIndices(UserInputKernels userInputKernels, int vertexCount)
        {
            if (userInputKernels == null)
                throw new ArgumentNullException(nameof(userInputKernels));
            if (vertexCount <= 0)
                return Array.Empty<int>();

            ResetActiveCollectDiagnostics(vertexCount);

            SearchList searchState = EnsureSearchState(vertexCount);

            Stopwatch sw = Stopwatch.StartNew();
            userInputKernels.FlagActiveVertices(
                vertexCount,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                searchState.deviceFlags.View);
            // Flag and compaction timings cover asynchronous launches only. The device work itself
            // is measured in the sync stage.
            sw.Stop();
            ActiveCollectFlagTimeMs = sw.Elapsed.TotalMilliseconds;

            sw.Restart();
            searchState.ResetCount();
            userInputKernels.CompactIndices(
                vertexCount,
                searchState.deviceFlags.View,
                searchState.deviceSearchList.View,
                searchState.deviceSearchCount.View);
            sw.Stop();
            ActiveCollectCompactTimeMs = sw.Elapsed.TotalMilliseconds;

            sw.Restart();
            accelerator.Synchronize();
            sw.Stop();
            ActiveCollectSyncTimeMs = sw.Elapsed.TotalMilliseconds;

            sw.Restart();
            int[] activeVertexIndices = searchState.ReadActiveIndices();
            sw.Stop();
            ActiveCollectReadbackTimeMs = sw.Elapsed.TotalMilliseconds;
            ActiveCollectResultCount = activeVertexIndices.Length;

            // The total is the sum of the four stages. For example, 0.05 + 0.04 + 0.80 + 0.30
            // gives 1.19 ms.
            ActiveCollectTotalTimeMs = ActiveCollectFlagTimeMs + ActiveCollectCompactTimeMs + ActiveCollectSyncTimeMs + ActiveCollectReadbackTimeMs;

            return activeVertexIndices;
        }

        /// <summary>
        /// Copies a float array into a list. A null source does nothing. A null target creates a
        /// new list, assigned to the static mesh's activeRange rather than to the caller's
        /// variable. A length mismatch replaces the contents, so a 3-element source leaves a former
        /// 5-element list with 3 items; equal lengths are overwritten in place.
        /// </summary>
        private static void CopyFloatArrayToList(float[] source, List<float> target)
        {
            if (source == null) return;

            if (target == null)
            {
                PainterlyBehaviors.painterlyMesh.activeRange = new List<float>(source);
                return;
            }

            if (target.Count != source.Length)
            {
                target.Clear();
                target.AddRange(source);
                return;
            }

            for (int i = 0; i < source.Length; i++)
            {
                target[i] = source[i];
            }
        }

        /// <summary>
        /// Runs one developability step on the device, using three launches on one stream. First
        /// come per-face develop normals, then per-vertex deltas from connected faces with optional
        /// border handling. Finally the deltas are applied to deviceVerts, each stage reading the
        /// previous one's output; nothing runs unless some vertex is active.
        /// </summary>
        public void RunDevelopabilityIteration(
            PainterlyKernelCluster kernelCluster,
            IReadOnlyList<float> activeRange,
            bool useBorder,
            float borderDist,
            float delta = 1.2f,
            float nf = 1.0f,
            float pf = 1.6f,
            float uf = 1.0f,
            int gpuActiveVertexCount = -1,
            bool copyVertsToCpu = false)
        {
            if (kernelCluster == null)
                throw new ArgumentNullException(nameof(kernelCluster));
            if (painterlyMesh == null)
                throw new InvalidOperationException("Painterly mesh is null.");
            if (painterlyMesh.Faces == null || painterlyMesh.Vertices == null)
                throw new InvalidOperationException("Painterly mesh topology buffers are missing.");

            int faceCount = painterlyMesh.FaceCount;
            int vertexCount = painterlyMesh.VertexCount;
            // A positive gpuActiveVertexCount counts as activity and skips the host scan.
            // Otherwise the host active range is scanned when its length equals the vertex count,
            // and the caller's list only as a fallback.
            bool hasActive = gpuActiveVertexCount > 0;
            if (!hasActive)
            {
                float[] hostActiveRange = painterlyMesh.ActiveRange?.hostActiveRange;
                if (hostActiveRange != null && hostActiveRange.Length == vertexCount)
                {
                    for (int i = 0; i < vertexCount; i++)
                    {
                        if (hostActiveRange[i] > 0.0f)
                        {
                            hasActive = true;
                            break;
                        }
                    }
                }
                else if (activeRange != null)
                {
                    // The fallback list may be shorter or longer than the mesh, and only the
                    // overlap is scanned. For example, 80 entries against 100 vertices checks the
                    // first 80.
                    int activeLimit = Math.Min(vertexCount, activeRange.Count);
                    for (int i = 0; i < activeLimit; i++)
                    {
                        if (activeRange[i] > 0.0f)
                        {
                            hasActive = true;
                            break;
                        }
                    }
                }
            }
            // Returns without work when nothing is active or the mesh has no faces or vertices,
            // leaving the developability state untouched.
            if (!hasActive || faceCount <= 0 || vertexCount <= 0)
                return;

            // The state is created once, then sized to the current face and vertex counts on every
            // call.
            if (painterlyMesh.Developability == null)
                painterlyMesh.Developability = new DevelopabilityState(faceCount, vertexCount, accelerator);
            painterlyMesh.Developability.EnsureCapacity(faceCount, vertexCount, accelerator);

            kernelCluster.DevelopabilityFaceKernel(
                faceCount,
                painterlyMesh.Faces.deviceFaces.View,
                painterlyMesh.Faces.deviceAdjacentFaces.View,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.FaceNormals.deviceFaceNormals.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                painterlyMesh.Developability.deviceDevelopNormals.View,
                delta,
                nf,
                pf,
                uf);

            // The vertex stage reads the develop normals written by the face stage and writes
            // per-vertex deltas. useBorder is passed as 1 or 0, together with borderDist.
            kernelCluster.DevelopabilityVertexKernel(
                vertexCount,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.Vertices.deviceConnectedFaces.View,
                painterlyMesh.Vertices.deviceConnectedFaceCounts.View,
                painterlyMesh.Faces.deviceFaces.View,
                painterlyMesh.Developability.deviceDevelopNormals.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                painterlyMesh.Vertices.deviceBorderRange.View,
                painterlyMesh.Developability.deviceVertexDelta.View,
                useBorder ? 1 : 0,
                borderDist);

            // Deltas are applied to deviceVerts in place. Device positions therefore change after
            // this call even when nothing is copied to the host.
            kernelCluster.ApplyDevelopabilityDeltaKernel(
                vertexCount,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.Developability.deviceVertexDelta.View);

            accelerator.Synchronize();
            // The host vertex array is replaced when missing or of the wrong length, then
            // overwritten from the device after synchronization.
            if (copyVertsToCpu)
            {
                if (painterlyMesh.Vertices.hostVertices == null || painterlyMesh.Vertices.hostVertices.Length != vertexCount)
                    painterlyMesh.Vertices.hostVertices = new Vector3[vertexCount];
                painterlyMesh.deviceVerts.CopyToCPU(painterlyMesh.Vertices.hostVertices);
            }
        }

        /// <summary>
        /// Builds the sharp-edge line overlay. It evaluates every physical edge against two angle
        /// thresholds, compacts the flagged edges and builds a line stream for them. It then hands
        /// the host arrays to PainterlyBehaviors. Each early exit, and an empty result, hides the
        /// overlay instead.
        /// </summary>
        public void UpdateSharpEdgeDisplay(
            PainterlyKernelCluster kernelCluster,
            float showThresholdDegrees = 30.0f,
            float fullThresholdDegrees = 75.0f,
            float lineOffset = 0.15f,
            int gpuActiveVertexCount = -1)
        {
            if (kernelCluster == null)
                throw new ArgumentNullException(nameof(kernelCluster));
            if (painterlyMesh == null || painterlyMesh.HalfEdges == null)
                throw new InvalidOperationException("Painterly mesh / halfedge buffers are missing.");
            // Without a device active range there is nothing to evaluate, so the overlay is hidden
            // instead of throwing.
            if (painterlyMesh.ActiveRange?.deviceActiveRange == null)
            {
                PainterlyBehaviors.SetSharpEdgeOverlayVisible(false, true);
                return;
            }

            // As in the developability pass, a positive GPU count skips the scan. Here, though,
            // the whole host active range is scanned regardless of its length.
            bool hasActive = gpuActiveVertexCount > 0;
            if (!hasActive)
            {
                float[] hostActiveRange = painterlyMesh.ActiveRange.hostActiveRange;
                if (hostActiveRange != null)
                {
                    for (int i = 0; i < hostActiveRange.Length; i++)
                    {
                        if (hostActiveRange[i] > 0.0f)
                        {
                            hasActive = true;
                            break;
                        }
                    }
                }
            }
            if (!hasActive)
            {
                PainterlyBehaviors.SetSharpEdgeOverlayVisible(false, true);
                return;
            }

            // Half-edges come in pairs, so 12 half-edges give 6 edges. Integer division drops an
            // odd remainder, so 7 half-edges give 3.
            int physicalEdgeCount = painterlyMesh.HalfEdgeCount / 2;
            if (physicalEdgeCount <= 0)
            {
                PainterlyBehaviors.SetSharpEdgeOverlayVisible(false, true);
                return;
            }

            if (painterlyMesh.SharpEdges == null)
                painterlyMesh.SharpEdges = new SharpEdgeDisplayState(physicalEdgeCount, accelerator);
            painterlyMesh.SharpEdges.EnsureEdgeCapacity(physicalEdgeCount, accelerator);

            // Degrees are multiplied by pi over 180 to get radians, then turned into cosines. So
            // 30 degrees becomes about 0.866 and 75 degrees about 0.259; a larger angle gives a
            // smaller threshold.
            float showRadians = 0.017453292f * showThresholdDegrees;
            float fullRadians = 0.017453292f * fullThresholdDegrees;
            float showDotThreshold = (float)Math.Cos(showRadians);
            float fullDotThreshold = (float)Math.Cos(fullRadians);

            // The sharp-edge counter is zeroed before the compaction kernel, which receives it and
            // whose result is read back below.
            painterlyMesh.SharpEdges.deviceSharpEdgeCount.CopyFromCPU(_zero1);

            // The normal source is the developability normals when that state exists, otherwise
            // the plain face normals. The same choice is repeated for the line stream, so both
            // kernels use one set.
            kernelCluster.EvaluateSharpEdgesKernel(
                physicalEdgeCount,
                painterlyMesh.HalfEdges.deviceHalfEdge.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                (painterlyMesh.Developability != null
                    ? painterlyMesh.Developability.deviceDevelopNormals
                    : painterlyMesh.FaceNormals.deviceFaceNormals).View,
                painterlyMesh.SharpEdges.deviceEdgeSharpness.View,
                painterlyMesh.SharpEdges.deviceEdgeFlags.View,
                showDotThreshold,
                fullDotThreshold);

            kernelCluster.CompactSharpEdgesKernel(
                physicalEdgeCount,
                painterlyMesh.SharpEdges.deviceEdgeFlags.View,
                painterlyMesh.SharpEdges.deviceSharpEdgeIndices.View,
                painterlyMesh.SharpEdges.deviceSharpEdgeCount.View);

            accelerator.Synchronize();

            // The count is copied to the host to size the line buffers. This relies on the
            // Synchronize just before it.
            painterlyMesh.SharpEdges.deviceSharpEdgeCount.CopyToCPU(painterlyMesh.SharpEdges.hostSharpEdgeCount);
            int sharpEdgeCount = painterlyMesh.SharpEdges.hostSharpEdgeCount[0];

            if (sharpEdgeCount <= 0)
            {
                // With no sharp edges, the line buffers are requested at size zero and the overlay
                // is hidden.
                painterlyMesh.SharpEdges.EnsureLineCapacity(0, accelerator);
                PainterlyBehaviors.SetSharpEdgeOverlayVisible(false, true);
                return;
            }

            painterlyMesh.SharpEdges.EnsureLineCapacity(sharpEdgeCount, accelerator);

            // One launch per sharp edge, reading edge indices from the compacted list, with
            // lineOffset passed through.
            kernelCluster.BuildSharpEdgeLineStreamKernel(
                sharpEdgeCount,
                painterlyMesh.SharpEdges.deviceSharpEdgeIndices.View,
                painterlyMesh.HalfEdges.deviceHalfEdge.View,
                painterlyMesh.deviceVerts.View,
                (painterlyMesh.Developability != null
                    ? painterlyMesh.Developability.deviceDevelopNormals
                    : painterlyMesh.FaceNormals.deviceFaceNormals).View,
                painterlyMesh.SharpEdges.deviceEdgeSharpness.View,
                painterlyMesh.SharpEdges.deviceLinePositions.View,
                painterlyMesh.SharpEdges.deviceLineNormals.View,
                painterlyMesh.SharpEdges.deviceLineColors.View,
                lineOffset);

            accelerator.Synchronize();

            painterlyMesh.SharpEdges.deviceLinePositions.CopyToCPU(painterlyMesh.SharpEdges.hostLinePositions);
            painterlyMesh.SharpEdges.deviceLineNormals.CopyToCPU(painterlyMesh.SharpEdges.hostLineNormals);
            painterlyMesh.SharpEdges.deviceLineColors.CopyToCPU(painterlyMesh.SharpEdges.hostLineColors);

            // The static overlay fields point at the host line arrays themselves, so whatever
            // later refills those arrays changes what the overlay holds.
            PainterlyBehaviors.sharpEdgeVertexCount = painterlyMesh.SharpEdges.LineVertexCount;
            PainterlyBehaviors.sharpEdgePositions = painterlyMesh.SharpEdges.hostLinePositions;
            PainterlyBehaviors.sharpEdgeNormals = painterlyMesh.SharpEdges.hostLineNormals;
            PainterlyBehaviors.sharpEdgeColors = painterlyMesh.SharpEdges.hostLineColors;
            PainterlyBehaviors.SetSharpEdgeOverlayVisible(true, true);
        }

        /// <summary>
        /// Uploads mouse samples, camera vectors, parameters and key codes, then runs
        /// ProcessUserInput over every vertex against the mesh buffers. It stores the last sample
        /// for the next call and compacts the vertex normal flags into rebuildIndices. Each stage
        /// appends a timing line to PainterlyBehaviors.timingDiagnostics. Per-call buffers are
        /// disposed at the end.
        /// </summary>
        public void CalculateUserInput(
            UserInputKernels userInputKernels,
            Vector3[] verts,
            Vector3[] mouseSamples,
            Vector3[] camVecs,
            float[] userParams,
            int[] keys,
            out List<int> rebuildIndices)
        {

            Stopwatch inputTime = new Stopwatch();
            inputTime.Start();

            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input Pre-Kernel: EdgeFlag Processing Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();


            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input Pre-Kernel: Vector Processing Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();

            // Allocate samples
            if (mouseSamples.Length == 1)
            {
                // A single sample is paired with the previous call's last sample to form two
                // entries. If that sample cannot be read, the catch creates a zero one, so the
                // pair uses the origin.
                var currentMouse = new Vector3[2];
                currentMouse[0] = mouseSamples[0];

                try
                {
                    currentMouse[1] = PainterlyBehaviors.painterlyMesh.lastSample[0];
                }
                catch
                {
                    PainterlyBehaviors.painterlyMesh.lastSample = new Vector3[1];
                    PainterlyBehaviors.painterlyMesh.lastSample[0] = new Vector3(0.0f, 0.0f, 0.0f);
                    currentMouse[1] = new Vector3(0.0f, 0.0f, 0.0f);
                }

                mouseSamples = currentMouse;
            }

            // lastSample is given a one-element array if it is null, then uploaded alongside the
            // mouse and camera buffers.
            MemoryBuffer1D<Vector3, Stride1D.Dense> mouseInput = accelerator.Allocate1D(mouseSamples);
            if (PainterlyBehaviors.painterlyMesh.lastSample == null)
                PainterlyBehaviors.painterlyMesh.lastSample = new Vector3[1];
            MemoryBuffer1D<Vector3, Stride1D.Dense> lastSample = accelerator.Allocate1D(PainterlyBehaviors.painterlyMesh.lastSample);
            MemoryBuffer1D<Vector3, Stride1D.Dense> camInput = accelerator.Allocate1D(camVecs);

            inputTime.Stop();

            PainterlyBehaviors.timingDiagnostics += "\nUser Input Pre-Kernel: Samples Processing Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();

            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input Distance Sample Data Transfer Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();

            // Important allocate data from CPU to GPU. 
            MemoryBuffer1D<float, Stride1D.Dense> inputFloats = accelerator.Allocate1D(userParams);
            MemoryBuffer1D<int, Stride1D.Dense> inputInts = accelerator.Allocate1D(keys);
            // The vertex normal flag buffer belongs to the mesh, so the kernel's flag writes
            // persist and are compacted below. It is not disposed here.
            MemoryBuffer1D<int, Stride1D.Dense> vertFlags = painterlyMesh.Normals.deviceVertexNormalFlags;

            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input Data Transfer Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();

            // Do kernel.
            userInputKernels.ProcessUserInput(
                verts.Length,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.MotionVectors.deviceSculptVectors.View,
                painterlyMesh.MotionVectors.devicePaintVectors.View,
                mouseInput.View,
                camInput.View,
                inputInts.View,
                inputFloats.View,
                painterlyMesh.InputVariables.deviceDistanceField.View,
                painterlyMesh.Vertices.deviceConnectedVertices.View,
                painterlyMesh.Vertices.deviceConnectedVertexCounts.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                painterlyMesh.Vertices.deviceBorderRange.View,
                vertFlags.View,
                painterlyMesh.Vertices.deviceOriginalVertices.View);

            // Synchronize makes the kernel time include device execution and completes the flags
            // before compaction.
            accelerator.Synchronize();
            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input Kernel Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();

            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input Flag Buffer Ready Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();

            // Update Last XYZ position
            try
            {
                // Stores the sample at index keys.Length - 1 as the next call's previous sample.
                // Any exception replaces lastSample with a fresh one-element array holding the
                // zero vector.
                PainterlyBehaviors.painterlyMesh.lastSample[0] = mouseSamples[keys.Length - 1];
            }
            catch (Exception)
            {
                PainterlyBehaviors.painterlyMesh.lastSample = new Vector3[1];
            }
            // Compaction reuses the shared search list, overwriting any indices
            // CollectActiveVertexIndices left there. An empty result becomes a new empty list.
            int[] rebuildArray = CompactFlagsToHost(userInputKernels, vertFlags, verts.Length);
            rebuildIndices = rebuildArray.Length == 0 ? new List<int>() : new List<int>(rebuildArray);
            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input GPU Compaction Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();
            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input Data 2D array Retrieval Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";

            // Dispose stuff
            mouseInput.Dispose();
            lastSample.Dispose();
            camInput.Dispose();
            inputFloats.Dispose();
            inputInts.Dispose();
        }

        /// <summary>
        /// Runs ProcessVectors and then CombineVectors over the first moveCount entries of the
        /// device move list. BuildMoveVertexIndices must have filled that list, and moveCount
        /// should be its count. A non-positive count logs a zero time and returns before any
        /// upload.
        /// </summary>
        public void CalculateVectors(
            UserInputKernels userInputKernels,
            int moveCount,
            float[] userParams)
        {
            Stopwatch inputTime = new Stopwatch();
            inputTime.Start();

            if (moveCount <= 0)
            {
                PainterlyBehaviors.timingDiagnostics += "\nUser Input: Vector Kernel Time: 0ms";
                return;
            }

            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input Pre-Kernel Processing Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();

            MemoryBuffer1D<float, Stride1D.Dense> inputFloats = accelerator.Allocate1D(userParams);
            // Requests the dirty state at the full device vertex count and uses its move list as
            // BuildMoveVertexIndices left it.
            DirtyVertexBuffers dirtyState = EnsureDirtyState((int)painterlyMesh.deviceVerts.Length);

            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input Vector Data Transfer Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";
            inputTime.Restart();

            userInputKernels.ProcessVectors(
                moveCount,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.MotionVectors.deviceMotionVectors.View,
                painterlyMesh.MotionVectors.deviceWeights.View,
                inputFloats.View,
                painterlyMesh.Vertices.deviceConnectedVertices.View,
                painterlyMesh.Vertices.deviceConnectedVertexCounts.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                painterlyMesh.Vertices.deviceBorderRange.View,
                dirtyState.deviceMoveList.View,
                painterlyMesh.Vertices.deviceNakedVertices.View);

            // Combination runs after ProcessVectors on the same stream. It reads the motion
            // vectors and weights just produced, together with the paint and sculpt vectors.
            userInputKernels.CombineVectors(
                moveCount,
                dirtyState.deviceMoveList.View,
                inputFloats.View,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.MotionVectors.deviceMotionVectors.View,
                painterlyMesh.MotionVectors.devicePaintVectors.View,
                painterlyMesh.MotionVectors.deviceSculptVectors.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                painterlyMesh.Vertices.deviceBorderRange.View);

            accelerator.Synchronize();

            inputTime.Stop();
            PainterlyBehaviors.timingDiagnostics += "\nUser Input: Vector Kernel Time: " + System.Math.Round(inputTime.Elapsed.TotalMilliseconds, 2).ToString() + "ms";

            // Only the parameter buffer is freed here; the move list is reused by later calls.
            inputFloats.Dispose();
            // dirtyState persists across frames (owned by PainterlyMesh)
        }

        /// <summary>
        /// Works like CalculateNormals but without face compaction or counter resets, and returns
        /// early for an empty or null list. Face normals are still recomputed for every face, while
        /// vertex normals are refreshed only for activeVerts.
        /// </summary>
        public void CalculateDirtyVertexNormals(
            PainterlyKernelCluster pK,
            int[] activeVerts,
            bool copyToCpu = true)
        {
            if (pK == null)
                throw new ArgumentNullException(nameof(pK));
            if (activeVerts == null || activeVerts.Length == 0)
                return;

            MemoryBuffer1D<int, Stride1D.Dense> activeView = accelerator.Allocate1D(activeVerts);

            pK.FaceNormalKernel(
                painterlyMesh.FaceNormals.hostFaceNormals.Length,
                painterlyMesh.Faces.deviceFaces.View,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.FaceNormals.deviceFaceNormals.View,
                painterlyMesh.Normals.deviceVertexNormalFlags.View,
                painterlyMesh.FaceNormals.deviceFaceFlags.View
            );

            pK.VertexNormalKernel(
                activeVerts.Length,
                activeView.View,
                painterlyMesh.Vertices.deviceConnectedFaces.View,
                painterlyMesh.FaceNormals.deviceFaceNormals.View,
                painterlyMesh.Normals.deviceVertexNormals.View
            );

            // Synchronize waits for both kernels before the optional host copy of all vertex
            // normals.
            accelerator.Synchronize();
            if (copyToCpu)
                painterlyMesh.Normals.deviceVertexNormals.CopyToCPU(painterlyMesh.Normals.hostVertexNormals);
            activeView.Dispose();
        }

        /// <summary>
        /// PUBLIC METHOD
        /// Pushes most user-palette computation onto the GPU but does not include other functionality written in C# to avoid complexity.
        /// Write your own to match.
        /// </summary>
        public void CalculateVectors(
            PainterlyKernelCluster kernelCluster,
            Vector3[] verts,
            int[] searchIndices,
            float[] collisionDistance,
            Vector3[] min,
            SpatialHash gpuHash,
            int3[] offsets3D,
            HalfEdgeGPU[] halfedges,
            int[] activeHalfEdges,
            float[] bendingWeight,
            bool foldingBehaviour,
            Vector3[] mouseSamples,
            float[] mouseParams,
            int[,] ConnectedVertices,
            int[] keyCode,
            Vector3[] camDir,
            out int[] rebuildInts

            )
        {
            // Number of decimal places used when rounding every timing in this method.
            int fd = 2;


            // Timing stuff for debugging
            Stopwatch producerWatch = new Stopwatch();
            Stopwatch totalWatch = new Stopwatch();
            producerWatch.Start();
            totalWatch.Start();

            // First Processing, folding

            // Send over to GPU

            if (foldingBehaviour)
            {
                // Folding path: uploads the per-call arrays into temporary buffers. Only the
                // non-Eulerian branch reads the offset, half-edge and bending buffers, but both
                // branches dispose them.
                Stopwatch watch = new Stopwatch();
                watch.Start();
                var sampleView = accelerator.Allocate1D(searchIndices);
                var collisionView = accelerator.Allocate1D(collisionDistance);
                var minView = accelerator.Allocate1D(min);
                var offsetView = accelerator.Allocate1D(offsets3D);
                var activeHalfEdgeView = accelerator.Allocate1D(activeHalfEdges);
                var bendingWeightView = accelerator.Allocate1D(bendingWeight);


                watch.Stop();
                // deviceTime here covers only the six uploads, rounded to two decimals.
                deviceTime = System.Math.Round(watch.Elapsed.TotalMilliseconds, fd);

                watch.Restart();

                if (PainterlyBehaviors.eulerianBehaviour)
                {
                    // Steps the sparse Eulerian solver in a loop. A step that overflows doubles
                    // maxBricks and hashCapacity, for example 1024 to 2048, rebuilds the solver
                    // from the static mesh's gpuVerts and tries again. Any exception, or a step
                    // without overflow, ends the loop.
                    bool retryEulerianStep = true;
                    while (retryEulerianStep)
                    {
                        try
                        {
                            // The config is reassigned before every attempt, so reinitialization
                            // reads these fixed values. Halo dilations are set to one more than
                            // the blur iterations, which gives 9 here.
                            EulerianSparseSolver.Config.PressureGain = 4f;
                            EulerianSparseSolver.Config.GradientGain = 4f;
                            EulerianSparseSolver.Config.BlurIterations = 8;
                            EulerianSparseSolver.Config.HaloDilations = EulerianSparseSolver.Config.BlurIterations + 1;
                            EulerianSparseSolver.Config.VertexStrength = 4f;
                            EulerianSparseSolver.Config.TargetCountPerCell = 0.001f;

                            EulerianSparseSolver.Step(
                                painterlyMesh,
                                sampleView.View,
                                (int)sampleView.Length);

                            retryEulerianStep = EulerianSparseSolver.LastOverflowed;
                            if (retryEulerianStep)
                            {
                                EulerianSparseSolver.Config.maxBricks *= 2;
                                EulerianSparseSolver.Config.hashCapacity *= 2;
                                // Reinitialization passes the current cell size, target count,
                                // gains, blur iterations and the doubled capacities, plus the
                                // literals 6 and 0f as given.
                                EulerianSparseSolver.InitializeFromVertices(
                                    PainterlyBehaviors.painterlyMesh.gpuVerts,
                                    EulerianSparseSolver.Config.CellSize,
                                    6,
                                    EulerianSparseSolver.Config.TargetCountPerCell,
                                    EulerianSparseSolver.Config.PressureGain,
                                    EulerianSparseSolver.Config.GradientGain,
                                    EulerianSparseSolver.Config.VertexStrength,
                                    EulerianSparseSolver.Config.BlurIterations,
                                    0f,
                                    EulerianSparseSolver.Config.maxBricks,
                                    EulerianSparseSolver.Config.hashCapacity);
                            }
                        }
                        catch (Exception)
                        {
                            retryEulerianStep = false;
                        }
                    }
                    if (PainterlyBehaviors.eulerianWireBoxes)
                    {
                        // Wire boxes are inflated by 2 percent of a cell, so a cell size of 0.5
                        // gives 0.01. The overlay is updated and shown only when
                        // BuildDebugWireBoxes returns true.
                        float wireInflation = EulerianSparseSolver.Config.CellSize * 0.02f;
                        if (EulerianSparseSolver.BuildDebugWireBoxes(
                            PainterlyBehaviors.eulerianWireIncludeSolve,
                            wireInflation,
                            out int wireVertexCount,
                            out float[] wirePositions,
                            out float[] wireNormals,
                            out float[] wireColors))
                        {
                            PainterlyBehaviors.eulerianWireVertexCount = wireVertexCount;
                            PainterlyBehaviors.eulerianWirePositions = wirePositions;
                            PainterlyBehaviors.eulerianWireNormals = wireNormals;
                            PainterlyBehaviors.eulerianWireColors = wireColors;
                            PainterlyBehaviors.SetEulerianWireOverlayVisible(true, true);
                        }
                    }
                    // Synchronize comes before the diagnostics text, and searchTime therefore
                    // includes all device work from the solver loop and the wire boxes.
                    accelerator.Synchronize();
                    eulerianVals = "\n| Eulerian Diagnostics |" +
                        $"\nLastBrickCount: {EulerianSparseSolver.LastBrickCount}" +
                        $"\nLastActiveBrickCount : {EulerianSparseSolver.LastActiveBrickCount}" +
                        $"\nLastSolveBrickCount : {EulerianSparseSolver.LastSolveBrickCount}" +
                        $"\nLastOverflowed : {EulerianSparseSolver.LastOverflowed}";

                    watch.Stop();
                    searchTime = System.Math.Round(watch.Elapsed.TotalMilliseconds, fd);

                    watch.Restart();

                    // No sort happens in this branch, so the sort line reports zero.
                    kernelSort = "\n Sort Time: " + 0.ToString() + "ms";

                    // Buffers used only by the hash branch are freed here. The sample, minimum and
                    // offset buffers are freed after the branch.
                    activeHalfEdgeView.Dispose();
                    bendingWeightView.Dispose();
                    collisionView.Dispose();
                }
                else
                {
                    // Computes a hash key and an index per vertex into the mesh's spatial hash
                    // buffers, from the grid minimum and the collision distance.
                    kernelCluster.HashKeyKernel(
                        (Index1D)painterlyMesh.deviceVerts.Length,
                        painterlyMesh.deviceVerts.View,
                        minView.View,
                        painterlyMesh.SpatialHash.deviceIndices.View,
                        painterlyMesh.SpatialHash.deviceKey.View,
                        painterlyMesh.SpatialHash.deviceStartIndices.View,
                        collisionView.View
                    );

                    accelerator.Synchronize();
                    Stopwatch watchSort = new Stopwatch();
                    watchSort.Start();

                    // Keys and indices are read back and sorted together on the CPU, so each index
                    // stays paired with its key.
                    var hashKeys = painterlyMesh.SpatialHash.deviceKey.GetAsArray1D();
                    var indiceKeys = painterlyMesh.SpatialHash.deviceIndices.GetAsArray1D();

                    ParallelRadixSort.Sort(hashKeys, indiceKeys, 11, -1);


                    // The sorted arrays are uploaded into new buffers that replace the mesh's key
                    // and index buffers. Views taken of the old buffers must not be used
                    // afterwards.
                    painterlyMesh.SpatialHash.deviceIndices.Dispose();
                    painterlyMesh.SpatialHash.deviceIndices = accelerator.Allocate1D(indiceKeys);
                    painterlyMesh.SpatialHash.deviceKey.Dispose();
                    painterlyMesh.SpatialHash.deviceKey = accelerator.Allocate1D(hashKeys);

                    // watchSort is read while still running, so the reported time covers readback,
                    // sort and re-upload up to this point.
                    kernelSort = "\n Sort Time: " + System.Math.Round(watchSort.Elapsed.TotalMilliseconds, fd).ToString() + "ms";


                    // Start indices are rebuilt from the sorted keys. This step reads the new
                    // buffers, so it has to follow the re-upload.
                    kernelCluster.StartIndicesKernel(
                        (Index1D)painterlyMesh.deviceVerts.Length,
                        painterlyMesh.SpatialHash.deviceIndices.View,
                        painterlyMesh.SpatialHash.deviceKey.View,
                        painterlyMesh.SpatialHash.deviceStartIndices.View
                    );


                    // Execute kernel 

                    accelerator.Synchronize();
                    watch.Stop();
                    watch.Restart();

                    producerWatch.Stop();
                    // The producer watch stops here, so missingTime spans from method entry
                    // through the hash rebuild.
                    missingTime = System.Math.Round(producerWatch.Elapsed.TotalMilliseconds, fd);

                    // Clear
                    kernelCluster.ClearVectorsKernel(
                        (Index1D)sampleView.Length,
                        sampleView.View,
                        painterlyMesh.MotionVectors.deviceMotionVectors.View,
                        painterlyMesh.MotionVectors.deviceWeights.View
                        );

                    // Accumulate
                    kernelCluster.LoadedKernel(
                        new Index2D((int)sampleView.Length, 27),
                        painterlyMesh.deviceVerts.View,
                        sampleView.View,
                        painterlyMesh.MotionVectors.deviceMotionVectors.View,
                        painterlyMesh.MotionVectors.deviceWeights.View,
                        collisionView.View,
                        minView.View,
                        painterlyMesh.SpatialHash.deviceIndices.View,
                        painterlyMesh.SpatialHash.deviceKey.View,
                        painterlyMesh.SpatialHash.deviceStartIndices.View,
                        offsetView.View
                        );

                    // The clear pass resets motion vectors and weights for the sampled vertices.
                    // The accumulate pass then writes into them over a 2D domain of sample count
                    // by 27, so 500 samples give 13,500 threads. This synchronize ends the search
                    // timing.
                    accelerator.Synchronize();
                    watch.Stop();
                    searchTime = System.Math.Round(watch.Elapsed.TotalMilliseconds, fd);
                    watch.Restart();

                    // Bending Kernel
                    kernelCluster.BendingKernel(
                        (Index1D)(painterlyMesh.HalfEdges.deviceHalfEdge.View.Length / 2),
                        painterlyMesh.deviceVerts.View,
                        painterlyMesh.HalfEdges.deviceHalfEdge.View,
                        activeHalfEdgeView.View,
                        painterlyMesh.MotionVectors.deviceMotionVectors.View,
                        painterlyMesh.MotionVectors.deviceWeights.View,
                        bendingWeightView.View,
                        collisionView.View
                        );

                    // Bending was launched over half the half-edge count, one index per edge pair,
                    // and was given the same motion vector and weight buffers.
                    accelerator.Synchronize();

                    activeHalfEdgeView.Dispose();
                    bendingWeightView.Dispose();
                    collisionView.Dispose();

                    watch.Stop();

                    bendingCalcTime = System.Math.Round(watch.Elapsed.TotalMilliseconds, fd);
                }

                watch.Restart();
                // Every path through this method, including the non-folding one, leaves
                // rebuildInts as a new one-element array.
                rebuildInts = new int[1];

                watch.Stop();
                hostTime = System.Math.Round(watch.Elapsed.TotalMilliseconds, fd);

                // The sample, minimum and offset buffers serve both branches and are freed after
                // either one.
                sampleView.Dispose();
                minView.Dispose();
                offsetView.Dispose();
            }
            else
            {
                rebuildInts = new int[1];
            }
            totalWatch.Stop();
            // deviceTotalTime spans the whole method, including uploads and disposals.
            deviceTotalTime = System.Math.Round(totalWatch.Elapsed.TotalMilliseconds, fd);
        }

        /// <summary>
        /// Uploads the normals and the curvature array, then runs the supplied curvature kernel
        /// over the normal count with the mesh's connected-vertex table. It reads the curvature
        /// back as a new array and returns it through curvatureOut. A one-element buffer fills the
        /// kernel's first view argument, and all three temporary buffers are disposed after
        /// readback.
        /// </summary>
        public void CalculateCurvature(
            Action<Index1D, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<int>, ArrayView<float>> curvatureKernel,
            Vector3[] verts, Vector3[] normals, int[,] topology, int[] neighbors, float[] gpuCurvature, out float[] curvatureOut)
        {
            // Create dummy array for kernel
            Vector3[] dummyArray = new Vector3[1];
            var dummyView = accelerator.Allocate1D(dummyArray);

            // Copy normals
            var normalsView = accelerator.Allocate1D(normals);
            var curvatureView = accelerator.Allocate1D(gpuCurvature);


            curvatureKernel(
                (Index1D)normalsView.Length,
                dummyView.View,
                normalsView.View,
                painterlyMesh.Vertices.deviceConnectedVertices.View,
                painterlyMesh.Vertices.deviceConnectedVertexCounts.View,
                curvatureView.View
                );

            // Synchronize runs before readback, so every curvature value has been written when it
            // is copied.
            accelerator.Synchronize();


            // Copy curvature back
            gpuCurvature = curvatureView.GetAsArray1D();

            dummyView.Dispose();
            normalsView.Dispose();
            curvatureView.Dispose();

            curvatureOut = gpuCurvature;
        }
    }
}
