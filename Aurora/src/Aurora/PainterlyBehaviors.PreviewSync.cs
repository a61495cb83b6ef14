/*
 * Keeps the viewport preview of the simulated mesh in step with the GPU simulation. Vertex data
 * flows from the runtime's GPU vertex array or dense preview buffers into a CPU shadow mesh
 * (tempMesh) and the output mesh. It also flows into the display manager's main stream, which is
 * fed in one of three ways: bound directly to device buffers through GL interop, filled from
 * host-packed arrays, or rebuilt from a mesh as a last resort. Dirty-vertex expansion and the
 * partial-versus-full test decide how much gets repacked. The packers write positions, normals,
 * and either vertex colours or a negative encoded paint range into flat float arrays.
 */
using Eto.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;

using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static System.Linq.Enumerable;
using static System.Linq.Queryable;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Threading.Tasks;
// Explicit imports (no namespace-wide alias to avoid ambiguity)
using ILGPU;                   
using ILGPU.Runtime;           
using ILGPU.Runtime.CPU;       
using ILGPU.Runtime.Cuda;      
using ILGPU.Runtime.OpenCL;
using ILGPU.IR;
using ILGPU.IR.Intrinsics;
using ILGPU.IR.Values;
using ILGPU.IR.Types;
using ILGPU.Util;
using ILGPU.Backends;
using ILGPU.Backends.EntryPoints;

using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;

using Aurora.PainterlyTypes;
using Aurora.PainterlyTypes.PainterlyMeshTypes;
using PainterlyExpansion.PainterlyTypes;
using Aurora.Utilities;
using Aurora.GpuDisplay;


namespace Aurora
{
    public partial class PainterlyBehaviors : ghgl.GLShaderComponentBase
    {        
        // This default clipping box ensures that large geometry can be previewed
        // without requiring custom DisplayPipeline clipping logic.
        public static BoundingBox CreateDefaultBox(Mesh mesh)
        {
            var box = new BoundingBox();
            // Null meshes and meshes with at most one vertex return the default-constructed box
            // without measuring any geometry.
            if (mesh != null && mesh.Vertices.Count > 1)
            {
                // Passing false asks for the fast, world-aligned box rather than an accurate one.
                box = mesh.GetBoundingBox(false);
            }
            return box;
        }

        public override BoundingBox ClippingBox
        {
            get
            {
                // Unions the base component's box with the static output mesh's box, so the whole
                // painted mesh stays inside the view's clipping range.
                return BoundingBox.Union(base.ClippingBox, CreateDefaultBox(PainterlyBehaviors.mesh));
            }
        }

        /// <summary>
        /// Compares only vertex and face counts, not connectivity; a null or invalid mesh on either
        /// side counts as a mismatch.
        /// </summary>
        static bool MeshTopologyMatches(Mesh a, Mesh b)
        {
            if (a == null || b == null) return false;
            if (!a.IsValid || !b.IsValid) return false;
            return a.Vertices.Count == b.Vertices.Count &&
                a.Faces.Count == b.Faces.Count;
        }

        /// <summary>
        /// Copies the CPU shadow (tempMesh) into the output mesh. The existing output is updated in
        /// place when counts match; otherwise it is replaced by a duplicate. After a successful
        /// call the output is never the same object as the shadow.
        /// </summary>
        void RefreshOutputMeshFromTempShadow(bool forceDuplicate = false)
        {
            if (tempMesh == null || !tempMesh.IsValid)
            {
                return;
            }

            bool reusedOutputMesh = !forceDuplicate &&
                mesh != null &&
                mesh.IsValid &&
                !ReferenceEquals(mesh, tempMesh) &&
                MeshTopologyMatches(mesh, tempMesh) &&
                TryUpdateMeshShadowInPlace(tempMesh, mesh);

            if (!reusedOutputMesh)
            {
                // Duplication is also the path taken when mesh and tempMesh are the same object,
                // because the in-place branch refuses that case.
                mesh = tempMesh.DuplicateMesh();
            }
            // Cleared only after a successful refresh; an invalid tempMesh returns early and
            // leaves the flag set.
            _outputMeshDirty = false;
        }

        /// <summary>
        /// Refreshes tempMesh from the runtime through up to three fallbacks, stopping at the first
        /// that works. First, an in-place pull via UpdateMeshUnsafe, tried only when
        /// preferGpuShadowPull is set and the counts match. Second, a full rebuild with
        /// ToRhinoMesh. Third, a raw position copy from gpuVerts. Any success marks the output
        /// dirty, requests a preview stream refresh and clears the runtime-modified flag. When
        /// republishPreview is set, success also republishes the main stream with a full repack.
        /// </summary>
        void RefreshCpuShadowMeshesFromRuntime(bool republishPreview = false, bool preferGpuShadowPull = false)
        {
            if (painterlyMesh == null || painterlyMesh.pCompute?.painterlyMesh == null)
            {
                return;
            }

            bool cpuShadowReady = false;

            // The count check keeps the in-place pull from running against a shadow of a different
            // size than the GPU vertex array.
            if (preferGpuShadowPull &&
                tempMesh != null &&
                tempMesh.IsValid &&
                painterlyMesh.gpuVerts != null &&
                tempMesh.Vertices.Count == painterlyMesh.gpuVerts.Length)
            {
                try
                {
                    painterlyMesh.UpdateMeshUnsafe(tempMesh);
                    _outputMeshDirty = true;
                    _forcePreviewStreamRefresh = true;
                    cpuShadowReady = true;
                }
                catch
                {
                    cpuShadowReady = false;
                }
            }

            if (!cpuShadowReady)
            {
                Mesh refreshedShadowMesh = null;
                try
                {
                    // A successful rebuild replaces tempMesh with a new object instead of writing
                    // into the old one.
                    refreshedShadowMesh = painterlyMesh.ToRhinoMesh(
                        painterlyMesh.RuntimePainterlyMesh ?? painterlyMesh.pCompute.painterlyMesh);
                }
                catch
                {
                    refreshedShadowMesh = null;
                }

                if (refreshedShadowMesh != null && refreshedShadowMesh.IsValid)
                {
                    tempMesh = refreshedShadowMesh;
                    _outputMeshDirty = true;
                    _forcePreviewStreamRefresh = true;
                    cpuShadowReady = true;
                }
            }

            // The last resort writes positions only; normals, colours and faces keep their
            // previous values.
            if (!cpuShadowReady &&
                tempMesh != null &&
                tempMesh.IsValid &&
                painterlyMesh.gpuVerts != null &&
                tempMesh.Vertices.Count == painterlyMesh.gpuVerts.Length)
            {
                try
                {
                    UpdateMeshVerticesUnsafe(painterlyMesh.gpuVerts, tempMesh);
                    _outputMeshDirty = true;
                    _forcePreviewStreamRefresh = true;
                    cpuShadowReady = true;
                }
                catch
                {
                    // Keep the previous shadow if the runtime readback is temporarily unavailable.
                }
            }

            if (cpuShadowReady)
            {
                // Left set when all three refresh paths fail.
                _runtimeMeshPossiblyModified = false;
            }

            if (republishPreview && cpuShadowReady && _gpuDisplayManager != null &&
                tempMesh != null && tempMesh.IsValid)
            {
                try
                {
                    PublishMainPreviewStream(tempMesh, true);
                    // Cleared only once the republish succeeds, so a failed publish leaves the
                    // refresh request pending.
                    _forcePreviewStreamRefresh = false;
                }
                catch
                {
                    // Keep rendering on the existing retained stream if the data is briefly unavailable.
                }
            }
        }

        /// <summary>
        /// Copies the listed vertices of pMesh into rhinoMesh through an unsafe single-precision
        /// vertex pointer. It also replaces all of rhinoMesh's vertex colours with the runtime
        /// colour list. Indices outside either mesh are skipped. Lists of more than 256 indices are
        /// written with Parallel.For; each index writes only its own slot, and a repeated index
        /// writes the same value.
        /// </summary>
        public static unsafe void UpdateMeshVerticesUnsafe(Mesh pMesh, Mesh rhinoMesh, IReadOnlyList<int> activeVertices)
        {
            // Keep the shadow mesh lean for display/bake.
            rhinoMesh.Vertices.UseDoublePrecisionVertices = false;

            // Other list types are copied once, so the loops below index a plain array.
            int[] vIndices = activeVertices as int[] ?? activeVertices.ToArray();
            int rhinoCount = rhinoMesh.Vertices.Count;
            int pCount = pMesh.Vertices.Count;
            int maxV = Math.Min(rhinoCount, pCount);

            rhinoMesh.VertexColors.Clear();
            // The colours come from the static painterlyMesh rather than pMesh, and every colour
            // is rewritten even when only a few positions change.
            rhinoMesh.VertexColors.AppendColors(painterlyMesh.cols.ToArray());

            // The lock stays open until the method returns, so every pointer write below happens
            // while it is held.
            using var lockMesh = rhinoMesh.GetUnsafeLock(true);
            Point3f* vp = lockMesh.VertexPoint3fArray(out int vpCount);
            void WriteVertex(int lv)
            {
                if (lv < 0 || lv >= maxV || lv >= pMesh.Vertices.Count)
                {
                    return;
                }
                vp[lv] = pMesh.Vertices[lv];
            }

            if (vIndices.Length > 256)
            {
                Parallel.For(0, vIndices.Length, j => WriteVertex(vIndices[j]));
            }
            else
            {
                for (int j = 0; j < vIndices.Length; j++) WriteVertex(vIndices[j]);
            }
        }

        /// <summary>
        /// Same partial copy, but the source is a GPU vertex array converted to Point3f, and
        /// colours are not touched. Any null argument returns without writing.
        /// </summary>
        public static unsafe void UpdateMeshVerticesUnsafe(
            PainterlyExpansion.PainterlyTypes.Vector3[] gpuVerts,
            Mesh rhinoMesh,
            IReadOnlyList<int> activeVertices)
        {
            if (gpuVerts == null || rhinoMesh == null || activeVertices == null)
                return;

            rhinoMesh.Vertices.UseDoublePrecisionVertices = false;
            int[] vIndices = activeVertices as int[] ?? activeVertices.ToArray();
            int rhinoCount = rhinoMesh.Vertices.Count;
            // Bounding by the shorter length keeps both the pointer write and the gpuVerts read in
            // range. For example, 1000 mesh vertices and 900 GPU vertices accept only indices
            // 0..899.
            int maxV = Math.Min(rhinoCount, gpuVerts.Length);

            using var lockMesh = rhinoMesh.GetUnsafeLock(true);
            Point3f* vp = lockMesh.VertexPoint3fArray(out int vpCount);
            void WriteVertex(int lv)
            {
                if (lv < 0 || lv >= maxV)
                {
                    return;
                }
                vp[lv] = new Point3f(gpuVerts[lv].X, gpuVerts[lv].Y, gpuVerts[lv].Z);
            }

            if (vIndices.Length > 256)
            {
                Parallel.For(0, vIndices.Length, j => WriteVertex(vIndices[j]));
            }
            else
            {
                for (int j = 0; j < vIndices.Length; j++) WriteVertex(vIndices[j]);
            }
        }

        /// <summary>
        /// Full positions-only copy of every vertex the two arrays share, done in parallel above
        /// 256 vertices.
        /// </summary>
        public static unsafe void UpdateMeshVerticesUnsafe(
            PainterlyExpansion.PainterlyTypes.Vector3[] gpuVerts,
            Mesh rhinoMesh)
        {
            if (gpuVerts == null || rhinoMesh == null)
            {
                return;
            }

            rhinoMesh.Vertices.UseDoublePrecisionVertices = false;
            int maxV = Math.Min(rhinoMesh.Vertices.Count, gpuVerts.Length);
            using var lockMesh = rhinoMesh.GetUnsafeLock(true);
            Point3f* vp = lockMesh.VertexPoint3fArray(out int vpCount);

            void WriteVertex(int lv)
            {
                if (lv < 0 || lv >= maxV)
                {
                    return;
                }
                vp[lv] = new Point3f(gpuVerts[lv].X, gpuVerts[lv].Y, gpuVerts[lv].Z);
            }

            if (maxV > 256)
            {
                Parallel.For(0, maxV, WriteVertex);
            }
            else
            {
                for (int lv = 0; lv < maxV; lv++) WriteVertex(lv);
            }
        }

        /// <summary>
        /// Full copy from pMesh into rhinoMesh, including the runtime colours. The loop runs over
        /// rhinoMesh's count, and WriteVertex skips any index pMesh lacks.
        /// </summary>
        public static unsafe void UpdateMeshVerticesUnsafe(Mesh pMesh, Mesh rhinoMesh)
        {
            // Keep the shadow mesh lean for display/bake.
            rhinoMesh.Vertices.UseDoublePrecisionVertices = false;

            int rhinoCount = rhinoMesh.Vertices.Count;
            int pCount = pMesh.Vertices.Count;
            int maxV = Math.Min(rhinoCount, pCount);

            rhinoMesh.VertexColors.Clear();
            rhinoMesh.VertexColors.AppendColors(painterlyMesh.cols.ToArray());

            using var lockMesh = rhinoMesh.GetUnsafeLock(true);
            Point3f* vp = lockMesh.VertexPoint3fArray(out int vpCount);
            void WriteVertex(int lv)
            {
                if (lv < 0 || lv >= maxV || lv >= pMesh.Vertices.Count)
                {
                    return;
                }
                vp[lv] = pMesh.Vertices[lv];
            }

            if (rhinoCount > 256)
            {
                Parallel.For(0, rhinoCount, WriteVertex);
            }
            else
            {
                for (int lv = 0; lv < rhinoCount; lv++) WriteVertex(lv);
            }
        }

        /// <summary>
        /// Expands the dirty vertices to their one-ring, and to the two-ring when there are few
        /// seeds, using the runtime vertex topology. It returns an empty array when no valid vertex
        /// is dirty. It returns the deduplicated seeds alone when topology is missing or shorter
        /// than the vertex count. It returns null as soon as the set grows past the cap.
        /// </summary>
        private int[] BuildDisplayDirtyVertexSet(IReadOnlyList<int> dirtyVerts, int vertexCount)
        {
            if (dirtyVerts == null || dirtyVerts.Count <= 0 || vertexCount <= 0)
            {
                return Array.Empty<int>();
            }

            PainterlyTypes.PainterlyMeshTypes.Topology.PainterlyVertexList runtimeVertices = painterlyMesh?.pCompute?.painterlyMesh?.Vertices;
            int[,] connectedVertices = null;
            int[] connectedCounts = null;
            if (runtimeVertices != null)
            {
                connectedVertices = runtimeVertices.hostVertexTopology.ConnectedVertices;
                connectedCounts = runtimeVertices.hostVertexTopology.Count;
            }

            var seeds = new List<int>(dirtyVerts.Count);
            // Capacity is four slots per dirty vertex with a floor of 256, to limit rehashing as
            // neighbours are added.
            var dirtySet = new HashSet<int>(Math.Max(dirtyVerts.Count * 4, 256));
            for (int i = 0; i < dirtyVerts.Count; i++)
            {
                int v = dirtyVerts[i];
                if (v < 0 || v >= vertexCount)
                {
                    continue;
                }
                // Out-of-range and repeated entries are dropped here, so seeds keeps first-seen
                // order with no repeats.
                if (dirtySet.Add(v))
                {
                    seeds.Add(v);
                }
            }

            if (seeds.Count == 0)
            {
                return Array.Empty<int>();
            }

            // No neighbour expansion is attempted unless both topology arrays cover every vertex.
            if (connectedVertices == null || connectedCounts == null ||
                connectedCounts.Length < vertexCount ||
                connectedVertices.GetLength(0) < vertexCount)
            {
                return seeds.ToArray();
            }

            // The cap is 24 per seed with a floor of 4096, and never more than the vertex count.
            // For example, 100 seeds on a 1,000,000-vertex mesh give min(1000000, max(2400, 4096))
            // = 4096.
            int hardCap = Math.Min(vertexCount, Math.Max(seeds.Count * 24, 4096));
            // Two-ring growth is allowed for up to max(4096, vertexCount/256) seeds; for 1,000,000
            // vertices that is max(4096, 3906) = 4096.
            bool allowTwoRingGrowth = seeds.Count <= Math.Max(4096, vertexCount / 256);
            var frontier = new List<int>(Math.Min(hardCap, seeds.Count * 4));

            for (int i = 0; i < seeds.Count; i++)
            {
                int v = seeds[i];
                int neighborCount = connectedCounts[v];
                for (int j = 0; j < neighborCount; j++)
                {
                    int neighbor = connectedVertices[v, j];
                    if (neighbor < 0 || neighbor >= vertexCount)
                    {
                        continue;
                    }
                    if (dirtySet.Add(neighbor))
                    {
                        // Only first-ring vertices go on frontier, so the second pass expands
                        // exactly one more ring.
                        frontier.Add(neighbor);
                        if (dirtySet.Count > hardCap)
                        {
                            // Returns null the moment the set exceeds the cap, rather than
                            // returning a truncated set.
                            return null;
                        }
                    }
                }
            }

            if (allowTwoRingGrowth)
            {
                // Nothing is appended to frontier during this loop, so growth stops at the second
                // ring.
                for (int i = 0; i < frontier.Count; i++)
                {
                    int v = frontier[i];
                    int neighborCount = connectedCounts[v];
                    for (int j = 0; j < neighborCount; j++)
                    {
                        int neighbor = connectedVertices[v, j];
                        if (neighbor < 0 || neighbor >= vertexCount)
                        {
                            continue;
                        }
                        if (dirtySet.Add(neighbor) && dirtySet.Count > hardCap)
                        {
                            return null;
                        }
                    }
                }
            }

            // HashSet enumeration order is unspecified, so the result is neither sorted nor in
            // seed order.
            int[] expanded = new int[dirtySet.Count];
            int outIndex = 0;
            foreach (int v in dirtySet)
            {
                expanded[outIndex++] = v;
            }
            return expanded;
        }

        /// <summary>
        /// A partial repack is tried only when the stream is already seeded, no full repack is
        /// forced, and fewer vertices are dirty than max(8192, a fifth of the preview). For
        /// example, 100,000 vertices give a limit of max(8192, 20000) = 20000, so 19,999 dirty
        /// vertices go partial and 20,000 go full. Any mesh under 40,960 vertices uses the 8192
        /// floor.
        /// </summary>
        private bool ShouldAttemptPartialDensePreview(
            int previewVertexCount,
            int dirtyCount,
            bool streamNeedsSeed,
            bool forceFullRepack)
        {
            if (streamNeedsSeed || forceFullRepack || previewVertexCount <= 0 || dirtyCount <= 0)
            {
                return false;
            }

            int dirtyFractionLimit = Math.Max(
                8192,
                previewVertexCount / 5);
            return dirtyCount < dirtyFractionLimit;
        }

        /// <summary>
        /// Readies the dense preview without a host copy, binds its packed device buffers to the
        /// display manager's main mesh, and queues an interop publish for previewSource. Each
        /// failed precondition writes a trace line and returns false. Otherwise the result is
        /// whether the publish was queued.
        /// </summary>
        private static bool TryFinalizeMainInteropFrameOnAsync(Mesh previewSource)
        {
            if (previewSource == null)
            {
                _gpuDisplayManager?.MainMeshBuffers?.AppendDebugTrace("AsyncFinalize fail previewSource-null");
                return false;
            }
            if (_gpuDisplayManager == null)
            {
                return false;
            }
            if (painterlyMesh == null)
            {
                _gpuDisplayManager.MainMeshBuffers.AppendDebugTrace("AsyncFinalize fail painterlyMesh-null");
                return false;
            }
            if (!runGPU)
            {
                _gpuDisplayManager.MainMeshBuffers.AppendDebugTrace($"AsyncFinalize fail runGPU={(runGPU ? 1 : 0)}");
                return false;
            }

            Accelerator accelerator = painterlyMesh?.pCompute?.Accelerator;
            if (accelerator == null)
            {
                _gpuDisplayManager.MainMeshBuffers.AppendDebugTrace("AsyncFinalize fail accelerator-null");
                return false;
            }

            bool denseReady = painterlyMesh.EnsureDensePreviewDisplayState(false, "AsyncFinalizeMainInteropFrame");
            _gpuDisplayManager.MainMeshBuffers.AppendDebugTrace($"AsyncFinalize dense={(denseReady ? "ok" : "fail")}");
            if (!denseReady)
            {
                return false;
            }

            PainterlyTypes.PainterlyMeshTypes.Behaviour.DensePreviewDisplayState runtimeDense = painterlyMesh?.pCompute?.painterlyMesh?.DensePreview;
            if (runtimeDense == null)
            {
                _gpuDisplayManager.MainMeshBuffers.AppendDebugTrace("AsyncFinalize fail runtimeDense-null");
                return false;
            }
            // All three device buffers must exist before binding; a partial set is traced with 1
            // or 0 per buffer.
            if (runtimeDense.devicePackedPositions == null ||
                runtimeDense.devicePackedNormals == null ||
                runtimeDense.devicePackedColors == null)
            {
                _gpuDisplayManager.MainMeshBuffers.AppendDebugTrace(
                    $"AsyncFinalize fail devicePacked pos={(runtimeDense.devicePackedPositions != null ? 1 : 0)} nrm={(runtimeDense.devicePackedNormals != null ? 1 : 0)} col={(runtimeDense.devicePackedColors != null ? 1 : 0)}");
                return false;
            }

            _gpuDisplayManager.MainMeshBuffers.AppendDebugTrace(
                $"AsyncFinalize bind previewVerts={previewSource.Vertices.Count}");
            _gpuDisplayManager.BindMainMeshDeviceBuffers(
                runtimeDense.devicePackedPositions,
                runtimeDense.devicePackedNormals,
                runtimeDense.devicePackedColors,
                accelerator);
            bool queueSucceeded = _gpuDisplayManager.QueueMainMeshInteropPublish(previewSource);
            _gpuDisplayManager.MainMeshBuffers.AppendDebugTrace(
                $"AsyncFinalize queued={(queueSucceeded ? "true" : "false")}");
            return queueSucceeded;
        }

        /// <summary>
        /// Pushes previewSource into the display manager's main stream by the first usable route.
        /// The routes, in order: rebind an existing interop frame to the runtime device buffers;
        /// use host-packed dense arrays; use the runtime GPU vertex and normal arrays; or read the
        /// mesh itself. The stream is reset when a full repack is forced, no stream exists or the
        /// vertex count differs. Otherwise it is updated, or only its topology is ensured when an
        /// interop frame is kept. Every route ends by refreshing the stream aliases.
        /// </summary>
        private void PublishMainPreviewStream(Mesh previewSource, bool forceFullRepack)
        {
            if (previewSource == null)
            {
                return;
            }
            IReadOnlyList<float> runtimeActiveRange = painterlyMesh?.activeRange;
            IReadOnlyList<Color> runtimeColors = painterlyMesh?.cols;
            float[] packedPositions = null;
            float[] packedNormals = null;
            float[] packedColors = null;
            // For example, a 10,000-vertex stream and a 10,240-vertex preview always skip the fast
            // rebind and take the reset branches.
            bool shouldBindInteropBuffers = forceFullRepack ||
                !_gpuDisplayManager.HasMainMeshStream ||
                _gpuDisplayManager.MainMeshVertexCount != previewSource.Vertices.Count;

            Accelerator activeAccelerator = painterlyMesh?.pCompute?.Accelerator;
            PainterlyTypes.PainterlyMeshTypes.Behaviour.DensePreviewDisplayState runtimeDense = painterlyMesh?.pCompute?.painterlyMesh?.DensePreview;
            bool hasReusableInteropFrame =
                runtimeDense != null &&
                activeAccelerator != null &&
                runtimeDense.devicePackedPositions != null &&
                runtimeDense.devicePackedNormals != null &&
                runtimeDense.devicePackedColors != null;
            // Fast path: with a published interop frame and an unchanged stream, only the device
            // buffers are rebound and the topology ensured, and no host data is packed.
            if (!shouldBindInteropBuffers &&
                hasReusableInteropFrame && _gpuDisplayManager.MainMeshHasPublishedInteropFrame)
            {
                _gpuDisplayManager.BindMainMeshDeviceBuffers(
                    runtimeDense.devicePackedPositions,
                    runtimeDense.devicePackedNormals,
                    runtimeDense.devicePackedColors,
                    activeAccelerator);
                _gpuDisplayManager.EnsureMainMeshInteropTopology(previewSource);
                SyncDisplayStreamAliases();
                return;
            }

            // Host arrays need at least 3 floats per vertex for positions and normals and 4 for
            // RGBA colours. For example, 5000 vertices need 15000, 15000 and 20000 floats.
            if (painterlyMesh != null &&
                painterlyMesh.TryGetDensePreviewPackedBuffers(
                    out packedPositions,
                    out packedNormals,
                    out packedColors) &&
                packedPositions != null &&
                packedNormals != null &&
                packedColors != null &&
                packedPositions.Length >= previewSource.Vertices.Count * 3 &&
                packedNormals.Length >= previewSource.Vertices.Count * 3 &&
                packedColors.Length >= previewSource.Vertices.Count * 4)
            {
                // Re-read because the call above runs a dense-state refresh before returning.
                runtimeDense = painterlyMesh?.pCompute?.painterlyMesh?.DensePreview;
                activeAccelerator = painterlyMesh?.pCompute?.Accelerator;
                bool canRetainInteropFrame = runtimeDense != null &&
                    activeAccelerator != null &&
                    runtimeDense.devicePackedPositions != null &&
                    runtimeDense.devicePackedNormals != null &&
                    runtimeDense.devicePackedColors != null &&
                    _gpuDisplayManager.MainMeshHasPublishedInteropFrame;
                if (canRetainInteropFrame)
                {
                    _gpuDisplayManager.BindMainMeshDeviceBuffers(
                        runtimeDense.devicePackedPositions,
                        runtimeDense.devicePackedNormals,
                        runtimeDense.devicePackedColors,
                        activeAccelerator);
                }
                else
                {
                    // Any earlier device binding is dropped when no interop frame can be kept.
                    _gpuDisplayManager.ClearMainMeshDeviceBuffers();
                }
                if (shouldBindInteropBuffers)
                {
                    _gpuDisplayManager.ResetMainMeshFromPackedBuffers(
                        previewSource,
                        packedPositions,
                        packedNormals,
                        packedColors);
                }
                else if (canRetainInteropFrame)
                {
                    _gpuDisplayManager.EnsureMainMeshInteropTopology(previewSource);
                }
                else
                {
                    _gpuDisplayManager.UpdateMainMeshFromPackedBuffers(
                        previewSource,
                        packedPositions,
                        packedNormals,
                        packedColors);
                }
                SyncDisplayStreamAliases();
                return;
            }

            // Neither the fast rebind nor the dense host arrays were usable, so device bindings
            // are cleared before falling back to raw runtime arrays.
            _gpuDisplayManager.ClearMainMeshDeviceBuffers();
            PainterlyExpansion.PainterlyTypes.Vector3[] runtimeGpuVerts = painterlyMesh?.gpuVerts;
            PainterlyExpansion.PainterlyTypes.Vector3[] runtimeGpuNormals = painterlyMesh?.pCompute?.painterlyMesh?.Normals?.hostVertexNormals;
            // Both the runtime vertex array and the host normal array must cover the preview;
            // otherwise the mesh itself is read.
            if (runtimeGpuVerts != null &&
                runtimeGpuNormals != null &&
                runtimeGpuVerts.Length >= previewSource.Vertices.Count &&
                runtimeGpuNormals.Length >= previewSource.Vertices.Count)
            {
                if (forceFullRepack ||
                    !_gpuDisplayManager.HasMainMeshStream ||
                    _gpuDisplayManager.MainMeshVertexCount != previewSource.Vertices.Count)
                {
                    _gpuDisplayManager.ResetMainMeshFromCpuBuffers(
                        previewSource,
                        runtimeGpuVerts,
                        runtimeGpuNormals,
                        runtimeColors,
                        runtimeActiveRange);
                }
                else
                {
                    _gpuDisplayManager.UpdateMainMeshFromCpuBuffers(
                        previewSource,
                        runtimeGpuVerts,
                        runtimeGpuNormals,
                        runtimeColors,
                        runtimeActiveRange,
                        updateVerts);
                }
            }
            else
            {
                if (forceFullRepack ||
                    !_gpuDisplayManager.HasMainMeshStream ||
                    _gpuDisplayManager.MainMeshVertexCount != previewSource.Vertices.Count)
                {
                    _gpuDisplayManager.ResetMainMeshFromMesh(
                        previewSource,
                        runtimeActiveRange,
                        runtimeColors);
                }
                else
                {
                    _gpuDisplayManager.UpdateMainMeshFromMesh(
                        previewSource,
                        runtimeActiveRange,
                        runtimeColors,
                        updateVerts);
                }
            }
            SyncDisplayStreamAliases();
        }

        /// <summary>
        /// Called after every publish and after release, so these fields always track the streams
        /// the manager currently holds.
        /// </summary>
        private void SyncDisplayStreamAliases()
        {
            _stream = _gpuDisplayManager.MainMeshStream;
            _eulerianWireStream = _gpuDisplayManager.EulerianWireStream;
            _sharpEdgeStream = _gpuDisplayManager.SharpEdgeStream;
        }

        /// <summary>
        /// Returns true only when the GPU is running and main-mesh interop is active. Polish mode,
        /// when on, must also have its sharp-edge stream on the GPU. The CPU shadow must have
        /// exactly one vertex per GPU vertex. Any missing object returns false.
        /// </summary>
        private static bool CanBypassCpuMeshSync()
        {
            if (!runGPU || _gpuDisplayManager == null)
            {
                return false;
            }

            if (polish && !gpuSharpEdgeStream)
            {
                return false;
            }

            if (!_gpuDisplayManager.MainMeshInteropActive)
            {
                return false;
            }

            if (tempMesh == null || painterlyMesh == null || painterlyMesh.gpuVerts == null)
            {
                return false;
            }

            if (tempMesh.Vertices == null || tempMesh.Vertices.Count != painterlyMesh.gpuVerts.Length)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies GPU positions into tempMesh: every position when forced or when no active list is
        /// given, otherwise only the listed vertices. It does nothing unless tempMesh and gpuVerts
        /// have the same vertex count.
        /// </summary>
        private static void UpdateInteropProxyMeshVertices(IReadOnlyList<int> activeVertices, bool forceFull = false)
        {
            if (tempMesh == null || painterlyMesh == null || painterlyMesh.gpuVerts == null)
            {
                return;
            }
            if (tempMesh.Vertices == null || tempMesh.Vertices.Count != painterlyMesh.gpuVerts.Length)
            {
                return;
            }

            if (forceFull || activeVertices == null || activeVertices.Count == 0)
            {
                UpdateMeshVerticesUnsafe(painterlyMesh.gpuVerts, tempMesh);
                return;
            }

            UpdateMeshVerticesUnsafe(painterlyMesh.gpuVerts, tempMesh, activeVertices);
        }

        /// <summary>
        /// Stops the caller's watch, logs the proxy refresh time when one happened, and records the
        /// gather and buffer steps as skipped. It then restarts the watch so the next timed section
        /// starts from zero. The watch is passed by ref so the caller's own instance is the one
        /// stopped and restarted.
        /// </summary>
        private static void AppendInteropCpuSyncBypassDiagnostics(ref DiagStopwatch tempWatch, bool proxyUpdated)
        {
            tempWatch.Stop();
            if (proxyUpdated)
            {
                DiagVerboseAppend("\nProxy Mesh Vertex Refresh: " + tempWatch.ElapsedMilliseconds.ToString() + "ms");
            }
            DiagVerboseAppend("\nDirty Vertex Gather Time: skipped (main interop active)");
            DiagVerboseAppend("\nMesh Buffer Update Time: skipped (main interop active)");
            tempWatch.Restart();
        }
        /// <summary>
        /// Builds a flat triangle index list, splitting each quad ABCD into triangles ABC and CDA.
        /// The buffer holds three indices per triangle face plus three more per quad. For example,
        /// 2 triangles and 1 quad give 2 + 2*1 = 4 triangles, so 12 indices. If the parallel fill
        /// throws, the catch refills the buffer sequentially, packing triangles back to back
        /// through w.
        /// </summary>
        static int[] BuildTriangleIndices(Mesh mesh)
        {
            // Stable triangle list for the main preview shell.
            var faces = mesh.Faces;
            int indexCount = faces.TriangleCount + (2 * faces.QuadCount);
            var indices = new int[indexCount * 3];

            int w = 0;

            try
            {
                Parallel.For(0, faces.Count, i =>
                {
                    var f = faces[i];
                    int baseIdx = i * 6;
                    indices[baseIdx] = f.A;
                    indices[baseIdx + 1] = f.B;
                    indices[baseIdx + 2] = f.C;

                    if (f.IsQuad)
                    {
                        indices[baseIdx + 3] = f.C;
                        indices[baseIdx + 4] = f.D;
                        indices[baseIdx + 5] = f.A;
                    }
                });
            }
            catch (Exception)
            {
                foreach (var f in faces)
                {
                    indices[w++] = f.A;
                    indices[w++] = f.B;
                    indices[w++] = f.C;

                    if (f.IsQuad)
                    {
                        indices[w++] = f.C;
                        indices[w++] = f.D;
                        indices[w++] = f.A;
                    }
                }
            }

            return indices;
        }


        /// <summary>
        /// Asks the manager to release its resources, then resyncs the alias fields so they reflect
        /// whatever the manager now holds.
        /// </summary>
        void ReleaseGpuResources()
        {
            // Ensure we don't touch disposed resources from paint callbacks (zoom etc.)
            _gpuDisplayManager.ReleaseAll();
            SyncDisplayStreamAliases();
        }

        public override void RemovedFromDocument(GH_Document document)
        {
            // Display resources are released before the base class handles removal. Nulling
            // _shortcuts makes a repeated call skip disposal.
            ReleaseGpuResources();
            base.RemovedFromDocument(document);
            _shortcuts?.Dispose();
            _shortcuts = null;
        }

        // --- Helper: clamp to [0,1] ---
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        static float Clamp01(float x)
        {
            // NaN passes through unchanged, because both comparisons are false for it.
            if (x < 0f) return 0f;
            if (x > 1f) return 1f;
            return x;
        }

        /// <summary>
        /// Decides whether a per-vertex border range array can be used as given. It must match
        /// nakedFlags in length and contain no NaN, no infinity and no value below -epsilon. No
        /// interior vertex (flag 0) may exceed epsilon. When both interior and boundary vertices
        /// exist, at least one boundary value must exceed epsilon. For example, ranges {0, 0.2, 0}
        /// with flags {0, 1, 0} pass, while all-zero ranges fail. Two empty arrays pass.
        /// </summary>
        private static bool BorderRangeLooksUsable(float[] borderRange, int[] nakedFlags, float epsilon = 1e-5f)
        {
            if (borderRange == null || nakedFlags == null || borderRange.Length != nakedFlags.Length)
            {
                return false;
            }

            int interiorCount = 0;
            int boundaryCount = 0;
            int positiveBoundaryCount = 0;
            float maxBoundaryRange = 0f;

            for (int i = 0; i < borderRange.Length; i++)
            {
                float value = borderRange[i];
                if (float.IsNaN(value) || float.IsInfinity(value) || value < -epsilon)
                {
                    return false;
                }

                if (nakedFlags[i] == 0)
                {
                    interiorCount++;
                    if (value > epsilon)
                    {
                        // Interior topology buffers can be deliberately sparse on planar meshes.
                        // Treat any real interior runoff as untrustworthy so we fail over to boundary seeds.
                        return false;
                    }
                }
                else
                {
                    boundaryCount++;
                    if (value > epsilon)
                    {
                        positiveBoundaryCount++;
                        if (value > maxBoundaryRange)
                        {
                            maxBoundaryRange = value;
                        }
                    }
                }
            }

            if (interiorCount == 0)
            {
                return true;
            }

            if (boundaryCount == 0)
            {
                return true;
            }

            return positiveBoundaryCount > 0 && maxBoundaryRange > epsilon;
        }


        // --- Full-buffer fill ---
        private void PackVertexData(Mesh mesh, float[] positions, float[] normals, float[] colors)
        {
            // Fills every vertex in parallel: 3 floats per position and normal, 4 per colour. The
            // output arrays must already hold vertexCount*3, *3 and *4 entries, and mesh.Normals
            // must have one normal per vertex.
            int vertexCount = mesh.Vertices.Count;

            // Capture everything needed by the lambda; keep it allocation-free inside.
            bool hasColors = mesh.VertexColors != null && mesh.VertexColors.Count == vertexCount;
            // Paint mode needs an active range that covers every vertex; a shorter one falls back
            // to plain vertex colours for the whole mesh.
            bool paintShaderMode = PainterlyBehaviors.painterlyMesh != null &&
                                   PainterlyBehaviors.painterlyMesh.activeRange != null &&
                                   PainterlyBehaviors.painterlyMesh.activeRange.Count >= vertexCount;

            Parallel.For(0, vertexCount, i =>
            {
                // Positions
                var v = mesh.Vertices[i];
                positions[i * 3] = (float)v.X;
                positions[i * 3 + 1] = (float)v.Y;
                positions[i * 3 + 2] = (float)v.Z;

                // Normals (assumes mesh.Normals is up-to-date)
                var n = mesh.Normals[i];
                normals[i * 3] = (float)n.X;
                normals[i * 3 + 1] = (float)n.Y;
                normals[i * 3 + 2] = (float)n.Z;

                // Paint shader expects colors.a = -(range + eps).
                if (paintShaderMode)
                {
                    float r = Clamp01((float)PainterlyBehaviors.painterlyMesh.activeRange[i]);
                    // For example, range 0.25 stores -0.250001 and range 0 stores -0.000001, so
                    // paint-mode alpha stays negative and never overlaps a real 0..1 alpha. RGB is
                    // left untouched in this mode.
                    colors[i * 4 + 3] = -(r + 1e-6f);
                }
                else
                {
                    // Vertex color, or white when the mesh has none.
                    Color c = hasColors ? mesh.VertexColors[i] : Color.White;
                    colors[i * 4 + 0] = c.R / 255f;
                    colors[i * 4 + 1] = c.G / 255f;
                    colors[i * 4 + 2] = c.B / 255f;
                    colors[i * 4 + 3] = c.A / 255f;
                }
            });
        }

        /// <summary>
        /// Compact layout means one entry per active vertex, in list order: exactly activeCount*3
        /// floats for positions and normals, plus activeCount range values when a range array is
        /// present.
        /// </summary>
        private static bool IsCompactDirtyLayout(int activeCount, float[] dirtyPositions, float[] dirtyNormals, float[] dirtyActiveRange)
        {
            if (activeCount <= 0 || dirtyPositions == null || dirtyNormals == null)
            {
                return false;
            }

            bool hasCompactPositions = dirtyPositions.Length == activeCount * 3;
            bool hasCompactNormals = dirtyNormals.Length == activeCount * 3;
            bool hasCompactRange = dirtyActiveRange == null || dirtyActiveRange.Length == activeCount;
            return hasCompactPositions && hasCompactNormals && hasCompactRange;
        }

        /// <summary>
        /// Vertex-domain layout is indexed by vertex id, so each array needs at least vertexCount
        /// entries per component, and longer arrays still qualify. Both tests can pass when the
        /// active list is as long as the vertex count; in that case the caller picks the compact
        /// indexing.
        /// </summary>
        private static bool IsVertexDomainDirtyLayout(
            int vertexCount,
            float[] dirtyPositions,
            float[] dirtyNormals,
            float[] dirtyActiveRange)
        {
            if (vertexCount <= 0 || dirtyPositions == null || dirtyNormals == null)
            {
                return false;
            }

            bool positionsCoverVertices = dirtyPositions.Length >= vertexCount * 3;
            bool normalsCoverVertices = dirtyNormals.Length >= vertexCount * 3;
            bool rangeCoversVertices = dirtyActiveRange == null || dirtyActiveRange.Length >= vertexCount;
            return positionsCoverVertices && normalsCoverVertices && rangeCoversVertices;
        }

        /// <summary>
        /// Repacks only the listed vertices from the mesh itself, writing each at its vertex-id
        /// offset. Normals are written only for ids within mesh.Normals. Paint mode uses
        /// hostActiveRange only when it covers every vertex.
        /// </summary>
        private void PartialPackVertexDataFromHostActiveRange(IReadOnlyList<int> activeVerts, Mesh mesh,
                                                              IList<float> hostActiveRange,
                                                              float[] positions, float[] normals, float[] colors)
        {
            int vertexCount = mesh.Vertices.Count;
            bool hasColors = mesh.VertexColors != null && mesh.VertexColors.Count == vertexCount;
            bool paintShaderMode = hostActiveRange != null && hostActiveRange.Count >= vertexCount;

            if (activeVerts == null || activeVerts.Count == 0)
            {
                return;
            }

            Parallel.For(0, activeVerts.Count, index =>
            {
                int vi = activeVerts[index];
                // The uint cast folds the negative and too-large checks into one compare: -1
                // becomes 4294967295 and fails.
                if ((uint)vi >= (uint)vertexCount)
                {
                    return;
                }

                var v = mesh.Vertices[vi];
                positions[vi * 3] = (float)v.X;
                positions[vi * 3 + 1] = (float)v.Y;
                positions[vi * 3 + 2] = (float)v.Z;

                if (vi < mesh.Normals.Count)
                {
                    var n = mesh.Normals[vi];
                    normals[vi * 3] = (float)n.X;
                    normals[vi * 3 + 1] = (float)n.Y;
                    normals[vi * 3 + 2] = (float)n.Z;
                }

                // Partial sync uses mesh-domain ranges.
                if (paintShaderMode)
                {
                    float r = Clamp01(hostActiveRange[vi]);
                    colors[vi * 4 + 3] = -(r + 1e-6f);
                }
                else
                {
                    Color c = hasColors ? mesh.VertexColors[vi] : Color.White;
                    colors[vi * 4 + 0] = c.R / 255f;
                    colors[vi * 4 + 1] = c.G / 255f;
                    colors[vi * 4 + 2] = c.B / 255f;
                    colors[vi * 4 + 3] = c.A / 255f;
                }
            });
        }

        // --- Partial update for just the vertices that changed this tick ---
        // activeVerts        : vertices to update
        // dirtyPositions     : COMPACT [count*3] or vertex-domain [vertexCount*3]
        // dirtyNormals       : COMPACT [count*3] or vertex-domain [vertexCount*3]
        // dirtyActiveRange   : COMPACT [count] or vertex-domain [vertexCount]; may be null
        //
        // When neither layout matches, the mesh and the host activeRange are used instead.
        private void PartialPackVertexDataFromFlat(List<int> activeVerts, Mesh mesh,
                                                   float[] dirtyPositions, float[] dirtyNormals, float[] dirtyActiveRange,
                                                   float[] positions, float[] normals, float[] colors)
        {
            int vertexCount = mesh.Vertices.Count;
            bool hasColors = mesh.VertexColors != null && mesh.VertexColors.Count == vertexCount;
            bool compactLayout = IsCompactDirtyLayout(activeVerts?.Count ?? 0, dirtyPositions, dirtyNormals, dirtyActiveRange);
            bool vertexDomainLayout = IsVertexDomainDirtyLayout(vertexCount, dirtyPositions, dirtyNormals, dirtyActiveRange);
            if (activeVerts == null || activeVerts.Count == 0)
            {
                return;
            }

            if (!compactLayout && !vertexDomainLayout)
            {
                // Fallback: derive from host meshOutput + mesh-domain activeRange
                var meshOutput = painterlyMesh?.activeRange; // host truth
                PartialPackVertexDataFromHostActiveRange(activeVerts, mesh, meshOutput, positions, normals, colors);
                return;
            }

            // Past the fallback one layout always matches, so paint mode depends only on whether a
            // range array was supplied.
            bool paintShaderMode = (dirtyActiveRange != null) && (compactLayout || vertexDomainLayout);

            Parallel.For(0, activeVerts.Count, index =>
            {
                int vi = activeVerts[index];
                if ((uint)vi >= (uint)vertexCount)
                {
                    return;
                }

                int dst = vi * 3;
                // The destination is always the vertex-id slot, while the source is the list
                // position in compact layout. For example, list index 2 naming vertex 57 reads
                // floats 6..8 in compact layout or 171..173 by vertex id, and writes 171..173
                // either way.
                int src = compactLayout ? (index * 3) : (vi * 3);
                positions[dst + 0] = dirtyPositions[src + 0];
                positions[dst + 1] = dirtyPositions[src + 1];
                positions[dst + 2] = dirtyPositions[src + 2];

                normals[dst + 0] = dirtyNormals[src + 0];
                normals[dst + 1] = dirtyNormals[src + 1];
                normals[dst + 2] = dirtyNormals[src + 2];

                if (paintShaderMode)
                {
                    float r = compactLayout
                        ? Clamp01(dirtyActiveRange[index])
                        : Clamp01(dirtyActiveRange[vi]);
                    colors[vi * 4 + 3] = -(r + 1e-6f);
                }
                else
                {
                    Color c = hasColors ? mesh.VertexColors[vi] : Color.White;
                    colors[vi * 4 + 0] = c.R / 255f;
                    colors[vi * 4 + 1] = c.G / 255f;
                    colors[vi * 4 + 2] = c.B / 255f;
                    colors[vi * 4 + 3] = c.A / 255f;
                }
            });
        }


        /// <summary>
        /// Repacks the listed vertices from the mesh, taking paint ranges from dirtyActiveRange by
        /// list position. List positions past the end of the range array get plain vertex colours.
        /// For example, 10 active vertices and 6 ranges give safeCount 6: positions 0..5 get
        /// encoded ranges and 6..9 get colours. Vertex ids are used as given, so each must be a
        /// valid index into the mesh's vertices and normals.
        /// </summary>
        private void PartialPackVertexDataWithDirtyActiveRange(IReadOnlyList<int> activeVerts, Mesh mesh,
                                                               float[] dirtyActiveRange,
                                                               float[] positions, float[] normals, float[] colors)
        {
            int vertexCount = mesh.Vertices.Count;
            bool hasColors = mesh.VertexColors != null && mesh.VertexColors.Count == vertexCount;

            int safeCount = Math.Min(activeVerts?.Count ?? 0, dirtyActiveRange?.Length ?? 0);
            bool paintShaderMode = (dirtyActiveRange != null) && (activeVerts != null) && (safeCount > 0);

            if (activeVerts == null || activeVerts.Count == 0)
            {
                return;
            }

            Parallel.For(0, activeVerts.Count, index =>
            {
                int vi = activeVerts[index];
                var v = mesh.Vertices[vi];
                positions[vi * 3] = (float)v.X;
                positions[vi * 3 + 1] = (float)v.Y;
                positions[vi * 3 + 2] = (float)v.Z;

                var n = mesh.Normals[vi];
                normals[vi * 3] = (float)n.X;
                normals[vi * 3 + 1] = (float)n.Y;
                normals[vi * 3 + 2] = (float)n.Z;

                if (paintShaderMode && index < safeCount)
                {
                    float r = Clamp01(dirtyActiveRange[index]);
                    colors[vi * 4 + 3] = -(r + 1e-6f);
                }
                else
                {
                    Color c = hasColors ? mesh.VertexColors[vi] : Color.White;
                    colors[vi * 4 + 0] = c.R / 255f;
                    colors[vi * 4 + 1] = c.G / 255f;
                    colors[vi * 4 + 2] = c.B / 255f;
                    colors[vi * 4 + 3] = c.A / 255f;
                }
            });
        }
    }
}
