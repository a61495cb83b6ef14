/*
 * Packs main-mesh vertex positions, normals and colors into CPU float arrays owned by per-stream
 * buffer sets, and forwards line-overlay frames and GPU interop requests to those sets. The
 * manager holds three buffer sets (main mesh, Eulerian wire, sharp edge) that share one interop
 * backend chosen at construction. Each main-mesh entry point first calls EnsureMainMeshTopology,
 * which sizes the arrays and rebuilds triangle indices when the vertex or index capacity changes.
 * It then packs from a Rhino mesh, from Vector3 arrays or from already-packed float arrays, and
 * finally rebinds the arrays and marks them dirty. Interop publishing is split across threads:
 * QueueMainMeshInteropPublish only flags a pending request, and
 * ServicePendingMainMeshInteropOnGlThread later primes targets and services it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Rhino.Geometry;
using Vector3 = PainterlyExpansion.PainterlyTypes.Vector3;
using StreamMeshData = ghgl.GLSLViewModel.StreamMeshData;
using UniformsAndAttributes = ghgl.GLSLViewModel.UniformsAndAttributes;

namespace Aurora.GpuDisplay
{
    /// <summary>
    /// Tracks live vertex and index counts next to capacities, and derives float lengths at 3
    /// floats per position or normal and 4 per color; 100 vertices give 300 position floats and 400
    /// color floats.
    /// </summary>
    internal sealed class GpuDisplayCounts
    {
        public int VertexCount { get; private set; }
        public int IndexCount { get; private set; }
        public int VertexCapacity { get; private set; }
        public int IndexCapacity { get; private set; }

        public int PositionFloatCount => VertexCount * 3;
        public int NormalFloatCount => VertexCount * 3;
        public int ColorFloatCount => VertexCount * 4;

        public int CapacityPositionFloatCount => VertexCapacity * 3;
        public int CapacityNormalFloatCount => VertexCapacity * 3;
        public int CapacityColorFloatCount => VertexCapacity * 4;

        /// <summary>
        /// Negative counts clamp to zero. With keepCapacity false the capacity always equals the
        /// new count; with true it only grows, so a capacity of 500 survives Set(200, 0, true) but
        /// becomes 600 after Set(600, 0, true).
        /// </summary>
        public void Set(int vertexCount, int indexCount, bool keepCapacity = false)
        {
            VertexCount = vertexCount < 0 ? 0 : vertexCount;
            IndexCount = indexCount < 0 ? 0 : indexCount;

            if (!keepCapacity || VertexCapacity < VertexCount)
                VertexCapacity = VertexCount;
            if (!keepCapacity || IndexCapacity < IndexCount)
                IndexCapacity = IndexCount;
        }

        /// <summary>
        /// Zeroes capacities as well as counts, so the next Set starts from zero even when
        /// keepCapacity is true.
        /// </summary>
        public void Clear()
        {
            VertexCount = 0;
            IndexCount = 0;
            VertexCapacity = 0;
            IndexCapacity = 0;
        }
    }

    /// <summary>
    /// Owns preview/system display streams and their GPU transport state.
    ///
    /// This is the seam between CPU simulation/packing and display drawing. The
    /// compute path writes CPU arrays first; this class owns the stable
    /// ghgl.GLSLViewModel.StreamMeshData wrappers, dirty marking, OpenGL
    /// vertex/normal/color uploads, and draw rebinding. Direct CUDA/OpenCL/GL
    /// interop backends can replace the allocation/upload internals while
    /// preserving the same draw-facing object.
    /// </summary>
    internal sealed class GpuDisplayManager
    {
        /// <summary>
        /// One backend instance is passed to all three buffer sets, so they share whatever interop
        /// state it keeps.
        /// </summary>
        private readonly IGpuGlInteropBackend _interopBackend;

        public GpuDisplayManager(IGpuGlInteropBackend? interopBackend = null)
        {
            // A null argument falls back to AutoGpuGlInteropBackend.
            _interopBackend = interopBackend ?? new AutoGpuGlInteropBackend();

            MainMeshBuffers = new GpuDisplayBufferSet("MainMesh", _interopBackend);
            EulerianWireBuffers = new GpuDisplayBufferSet("EulerianWire", _interopBackend);
            SharpEdgeBuffers = new GpuDisplayBufferSet("SharpEdge", _interopBackend);

            // Line overlays are still CPU-uploaded compatibility streams.
            EulerianWireBuffers.SetInteropMode(false, "CPU line stream", "CPU Upload");
            SharpEdgeBuffers.SetInteropMode(false, "CPU line stream", "CPU Upload");

            // Line overlays can briefly disappear when GLSLView/RhinoView marks
            // their draw objects dirty on orbit. Holding the previous valid CPU
            // stream for a few omitted frames prevents Sharp/Eulerian stripes
            // from flashing while the new line frame is being built/uploaded.
            EulerianWireBuffers.TransientHoldBudget = 12;
            SharpEdgeBuffers.TransientHoldBudget = 12;
        }

        public GpuDisplayBufferSet MainMeshBuffers { get; }
        public GpuDisplayBufferSet EulerianWireBuffers { get; }
        public GpuDisplayBufferSet SharpEdgeBuffers { get; }

        public StreamMeshData? MainMeshStream => MainMeshBuffers.Stream;
        public StreamMeshData? EulerianWireStream => EulerianWireBuffers.Stream;
        public StreamMeshData? SharpEdgeStream => SharpEdgeBuffers.Stream;

        /// <summary>
        /// Reads the live count, not the capacity; the interop copy and queue methods compare it
        /// with the preview mesh's vertex count.
        /// </summary>
        public int MainMeshVertexCount => MainMeshBuffers.Counts.VertexCount;
        public bool HasMainMeshStream => MainMeshBuffers.HasStream;
        public bool MainMeshInteropActive => MainMeshBuffers.InteropActive;

        /// <summary>
        /// Sizes the buffers and indices without repacking any vertex data, then calls MarkDirty
        /// with false for every attribute flag.
        /// </summary>
        public void EnsureMainMeshInteropTopology(Mesh? mesh)
        {
            if (mesh == null)
                return;

            EnsureMainMeshTopology(mesh);
            MainMeshBuffers.MarkDirty(positions: false, normals: false, colors: false);
        }

        /// <summary>
        /// Sections appear in the order main mesh, sharp edge, Eulerian wire, separated by
        /// newlines.
        /// </summary>
        public string BuildInteropSummary(bool detailed)
        {
            return
                "[Main Mesh]\n" + MainMeshBuffers.GetInteropSummary(detailed) + "\n" +
                "[Sharp Edge]\n" + SharpEdgeBuffers.GetInteropSummary(detailed) + "\n" +
                "[Eulerian Wire]\n" + EulerianWireBuffers.GetInteropSummary(detailed);
        }

        /// <summary>
        /// Reset passes forceFull true and no active list, so RunPack repacks every vertex.
        /// </summary>
        public void ResetMainMeshFromMesh(Mesh mesh, IReadOnlyList<float>? activeRange, IReadOnlyList<Color>? colors)
        {
            if (mesh == null)
                return;

            EnsureMainMeshTopology(mesh);
            PackMainMeshFromMesh(mesh, activeRange, colors, null, forceFull: true);
        }

        /// <summary>
        /// Update passes activeVerts with forceFull false, so only listed vertices are repacked
        /// when the list is non-empty; a null or empty list still repacks every vertex.
        /// </summary>
        public void UpdateMainMeshFromMesh(Mesh mesh, IReadOnlyList<float>? activeRange, IReadOnlyList<Color>? colors, IReadOnlyList<int>? activeVerts)
        {
            if (mesh == null)
                return;

            EnsureMainMeshTopology(mesh);
            PackMainMeshFromMesh(mesh, activeRange, colors, activeVerts, forceFull: false);
        }

        /// <summary>
        /// If positions or normals are null or shorter than the vertex count, packing falls back to
        /// reading the topology mesh itself.
        /// </summary>
        public void ResetMainMeshFromCpuBuffers(Mesh topologyMesh, Vector3[] positions, Vector3[] normals, IReadOnlyList<Color>? colors, IReadOnlyList<float>? activeRange)
        {
            if (topologyMesh == null)
                return;

            EnsureMainMeshTopology(topologyMesh);
            PackMainMeshFromCpuBuffers(topologyMesh, positions, normals, colors, activeRange, null, forceFull: true);
        }

        public void UpdateMainMeshFromCpuBuffers(Mesh topologyMesh, Vector3[] positions, Vector3[] normals, IReadOnlyList<Color>? colors, IReadOnlyList<float>? activeRange, IReadOnlyList<int>? activeVerts)
        {
            if (topologyMesh == null)
                return;

            EnsureMainMeshTopology(topologyMesh);
            PackMainMeshFromCpuBuffers(topologyMesh, positions, normals, colors, activeRange, activeVerts, forceFull: false);
        }

        /// <summary>
        /// Reset and Update on packed buffers take the same path and always copy every vertex;
        /// nothing is written if positions or normals are too short.
        /// </summary>
        public void ResetMainMeshFromPackedBuffers(Mesh topologyMesh, float[] positions, float[] normals, float[]? colors)
        {
            if (topologyMesh == null)
                return;

            EnsureMainMeshTopology(topologyMesh);
            PackMainMeshFromPackedBuffers(topologyMesh, positions, normals, colors);
        }

        public void UpdateMainMeshFromPackedBuffers(Mesh topologyMesh, float[] positions, float[] normals, float[]? colors)
        {
            if (topologyMesh == null)
                return;

            EnsureMainMeshTopology(topologyMesh);
            PackMainMeshFromPackedBuffers(topologyMesh, positions, normals, colors);
        }

        public void UpdateEulerianWireStream(bool visible, int vertexCount, float[] positions, float[] normals, float[] colors)
        {
            // The Eulerian wire uses pass 2 with line width 0 and leaves both depth flags null for
            // the buffer set to resolve.
            UpdateLineOverlay(
                EulerianWireBuffers,
                visible,
                vertexCount,
                positions,
                normals,
                colors,
                passId: 2,
                lineWidth: 0f,
                depthTesting: null,
                depthWriting: null);
        }

        public void UpdateSharpEdgeStream(bool visible, int vertexCount, float[] positions, float[] normals, float[] colors, float lineWidth)
        {
            // Sharp edges use pass 3 with the caller's line width, depth testing on and depth
            // writing off.
            UpdateLineOverlay(
                SharpEdgeBuffers,
                visible,
                vertexCount,
                positions,
                normals,
                colors,
                passId: 3,
                lineWidth: lineWidth,
                depthTesting: true,
                depthWriting: false);
        }

        /// <summary>
        /// A null attribute set is ignored, and streams not yet created are skipped; streams are
        /// added in the order main, Eulerian, sharp.
        /// </summary>
        public void AddStreamsTo(UniformsAndAttributes ua, bool includeMain, bool includeEulerian, bool includeSharp)
        {
            if (ua == null)
                return;

            if (includeMain && MainMeshStream != null)
                ua.AddStreamMesh(MainMeshStream);
            if (includeEulerian && EulerianWireStream != null)
                ua.AddStreamMesh(EulerianWireStream);
            if (includeSharp && SharpEdgeStream != null)
                ua.AddStreamMesh(SharpEdgeStream);
        }

        /// <summary>
        /// triangleIndexBuffer defaults to 0 when only vertex attribute buffers are supplied.
        /// </summary>
        public void SetMainMeshExternalBuffers(uint vertexVbo, uint normalVbo, uint colorVbo, uint triangleIndexBuffer = 0)
        {
            MainMeshBuffers.AttachExternalGlBuffers(vertexVbo, normalVbo, colorVbo, triangleIndexBuffer);
        }

        public void SetEulerianWireExternalBuffers(uint vertexVbo, uint normalVbo, uint colorVbo, uint triangleIndexBuffer = 0)
        {
            EulerianWireBuffers.AttachExternalGlBuffers(vertexVbo, normalVbo, colorVbo, triangleIndexBuffer);
        }

        public void SetSharpEdgeExternalBuffers(uint vertexVbo, uint normalVbo, uint colorVbo, uint triangleIndexBuffer = 0)
        {
            SharpEdgeBuffers.AttachExternalGlBuffers(vertexVbo, normalVbo, colorVbo, triangleIndexBuffer);
        }

        public void BindMainMeshDeviceBuffers(object devicePositionsBuffer, object deviceNormalsBuffer, object deviceColorsBuffer, object sourceAccelerator)
        {
            MainMeshBuffers.BindDeviceSourceBuffers(devicePositionsBuffer, deviceNormalsBuffer, deviceColorsBuffer, sourceAccelerator);
        }

        public void ClearMainMeshDeviceBuffers()
        {
            MainMeshBuffers.ClearDeviceSourceBuffers();
        }

        public void BindSharpEdgeDeviceBuffers(object devicePositionsBuffer, object deviceNormalsBuffer, object deviceColorsBuffer, object sourceAccelerator)
        {
            SharpEdgeBuffers.BindDeviceSourceBuffers(devicePositionsBuffer, deviceNormalsBuffer, deviceColorsBuffer, sourceAccelerator);
        }

        public void ClearSharpEdgeDeviceBuffers()
        {
            SharpEdgeBuffers.ClearDeviceSourceBuffers();
        }

        public void ClearAllDeviceBuffers()
        {
            MainMeshBuffers.ClearDeviceSourceBuffers();
            EulerianWireBuffers.ClearDeviceSourceBuffers();
            SharpEdgeBuffers.ClearDeviceSourceBuffers();
        }

        public void ClearAllExternalBuffers()
        {
            MainMeshBuffers.ClearExternalGlBuffers();
            EulerianWireBuffers.ClearExternalGlBuffers();
            SharpEdgeBuffers.ClearExternalGlBuffers();
        }

        /// <summary>
        /// Allocates and primes the visible/back OpenGL buffers used by the GPU
        /// interop presentation path. Call this before starting compute interop;
        /// the backend can then copy directly into IntPtr.Zero-created GL VBOs.
        /// </summary>
        public bool PrimeMainMeshInteropTargets(Mesh previewSource)
        {
            // A null mesh returns false before any buffer is touched.
            if (previewSource == null)
                return false;

            // Topology is ensured first so the interop targets are sized for the current vertex
            // count.
            EnsureMainMeshTopology(previewSource);
            var ok = MainMeshBuffers.EnsureInteropBufferTargets();
            if (ok)
                MainMeshBuffers.RecordInteropInfo("Interop targets primed");
            return ok;
        }

        /// <summary>
        /// Copies the latest completed compute positions/normals/colors into the
        /// back GPU interop buffer and makes that buffer visible if successful.
        /// Returns false when CUDA/OpenCL interop is not currently usable, leaving
        /// the existing CPU upload fallback intact.
        /// </summary>
        public bool TryCopyMainMeshInteropToBackBuffer(Mesh previewSource)
        {
            // The guards run in order and each failure appends its own trace tag, so the trace
            // shows which precondition stopped the copy.
            if (previewSource == null)
            {
                MainMeshBuffers.AppendDebugTrace("Manager fail previewSource-null");
                return false;
            }

            if (!MainMeshBuffers.HasStream)
            {
                MainMeshBuffers.AppendDebugTrace("Manager fail main-stream-missing");
                return false;
            }

            // A count mismatch means the stream was sized for a different mesh, so copying would
            // fill slots that do not line up with this mesh's vertices.
            if (MainMeshVertexCount != previewSource.Vertices.Count)
            {
                MainMeshBuffers.AppendDebugTrace(
                    $"Manager fail vertex-mismatch stream={MainMeshVertexCount} preview={previewSource.Vertices.Count}");
                return false;
            }

            // Only this failure is also recorded as interop info; PrimeMainMeshInteropTargets must
            // have succeeded earlier.
            if (!MainMeshBuffers.HasInteropBufferTargets)
            {
                MainMeshBuffers.RecordInteropInfo("Interop back buffer targets not primed");
                MainMeshBuffers.AppendDebugTrace("Manager fail interop-targets-not-primed");
                return false;
            }

            // Reaching here means the stream exists, its counts match and targets are primed; the
            // buffer set's copy decides the result.
            MainMeshBuffers.AppendDebugTrace(
                $"Manager copy-attempt verts={previewSource.Vertices.Count} streamVerts={MainMeshVertexCount}");
            return MainMeshBuffers.TryCopyToBackInteropBuffer();
        }

        /// <summary>
        /// Queues a main-mesh GPU frame to be copied into OpenGL VBOs from the
        /// dedicated GL-owned thread. This avoids cross-thread opengl32 device
        /// lock failures: compute can finish on the compute thread, but
        /// glCreate/BindBuffer/BufferData remain owned by the GL worker.
        /// </summary>
        public bool QueueMainMeshInteropPublish(Mesh previewSource)
        {
            // Applies the same null, stream and count guards as the direct copy, but does not
            // require primed targets, since priming happens on the GL thread.
            if (previewSource == null)
            {
                MainMeshBuffers.AppendDebugTrace("Manager queue fail previewSource-null");
                return false;
            }

            if (!MainMeshBuffers.HasStream)
            {
                MainMeshBuffers.AppendDebugTrace("Manager queue fail main-stream-missing");
                return false;
            }

            if (MainMeshVertexCount != previewSource.Vertices.Count)
            {
                MainMeshBuffers.AppendDebugTrace(
                    $"Manager queue fail vertex-mismatch stream={MainMeshVertexCount} preview={previewSource.Vertices.Count}");
                return false;
            }

            // Compute-side only marks CUDA/OpenCL work ready. It must not touch
            // OpenGL. The GL-owned worker consumes this pending request on its
            // own thread.
            MainMeshBuffers.NotifyInteropComputeReady();
            // Readiness is signalled before the request is marked pending.
            MainMeshBuffers.MarkInteropPublishPending("Pending GL-thread main-mesh publish");
            return true;
        }

        /// <summary>
        /// Called by the GL-owned worker/context. Performs GL buffer creation
        /// and the CUDA/OpenCL -> OpenGL packed-buffer copy in a single-owner
        /// context, then publishes the completed buffer for RhinoGL's Display
        /// callback. Returns false if no pending request exists or interop is
        /// unavailable for this preview mesh.
        /// </summary>
        public bool ServicePendingMainMeshInteropOnGlThread(Mesh previewSource)
        {
            // Returns false at once when no request was queued, so calling this every GL frame is
            // cheap when idle.
            if (previewSource == null || !MainMeshBuffers.HasPendingInteropPublishRequest)
                return false;

            // Topology and targets are re-ensured on the GL thread before servicing; the priming
            // result is not checked here, and the outcome comes only from
            // TryServicePendingInteropPublishOnGlThread.
            EnsureMainMeshTopology(previewSource);
            PrimeMainMeshInteropTargets(previewSource);
            return MainMeshBuffers.TryServicePendingInteropPublishOnGlThread();
        }

        public bool TrySwapMainMeshToReadyBuffer()
        {
            return MainMeshBuffers.TrySwapToReadyBuffer();
        }

        public bool MainMeshHasPublishedInteropFrame => MainMeshBuffers.HasPublishedInteropFrame;

        public void ReleaseAll()
        {
            MainMeshBuffers.ReleaseGlResources();
            EulerianWireBuffers.ReleaseGlResources();
            SharpEdgeBuffers.ReleaseGlResources();
        }

        /// <summary>
        /// Expects three indices per triangle and six per quad; 10 triangles and 5 quads give (10 +
        /// 5 * 2) * 3 = 60. A rebuild happens when there is no stream, no index array, or either
        /// capacity differs from the mesh.
        /// </summary>
        private void EnsureMainMeshTopology(Mesh mesh)
        {
            var vertexCount = mesh?.Vertices.Count ?? 0;
            var estimatedIndexCount = mesh == null ? 0 : (mesh.Faces.TriangleCount + mesh.Faces.QuadCount * 2) * 3;
            // Capacities are compared, not live counts, so a changed face count triggers a rebuild
            // even when the vertex count is unchanged.
            var needsRebuild = !MainMeshBuffers.HasStream ||
                               MainMeshBuffers.Indices == null ||
                               MainMeshBuffers.Counts.VertexCapacity != vertexCount ||
                               MainMeshBuffers.Counts.IndexCapacity != estimatedIndexCount;

            var indices = needsRebuild ? BuildTriangleIndices(mesh) : MainMeshBuffers.Indices;
            var indexCount = indices?.Length ?? estimatedIndexCount;

            // The main mesh passes 4u and pass 0 with no line width where line overlays pass 1u
            // and their own pass id; the buffer set interprets these positional arguments.
            MainMeshBuffers.Ensure(
                vertexCount,
                indexCount,
                4u,
                0,
                true,
                null,
                null,
                0f,
                false);

            // Indices are applied only on rebuild, so an unchanged topology keeps its existing
            // index array.
            if (needsRebuild)
                MainMeshBuffers.ApplyIndices(indices!);
            // Arrays are rebound on every call, whether or not a rebuild happened.
            MainMeshBuffers.BindCpuArrays();
        }

        /// <summary>
        /// Paint-shader mode is on only when activeRange covers every vertex. Colors come from the
        /// caller's list, then from mesh vertex colors if their count matches exactly, then from
        /// white.
        /// </summary>
        private void PackMainMeshFromMesh(Mesh mesh, IReadOnlyList<float>? activeRange, IReadOnlyList<Color>? colors, IReadOnlyList<int>? activeVerts, bool forceFull)
        {
            int vc = mesh.Vertices.Count;
            bool paintShaderMode = activeRange != null && activeRange.Count >= vc;
            bool hasMeshColors = mesh.VertexColors != null && mesh.VertexColors.Count == vc;
            bool hasExternalColors = colors != null && colors.Count >= vc;

            // ComputeNormals changes the caller's mesh when its normal count does not match the
            // vertex count.
            if (mesh.Normals.Count != vc)
                mesh.Normals.ComputeNormals();

            // Vertex i writes floats i*3 to i*3+2 and colors i*4 to i*4+3, so vertex 5 fills
            // position floats 15 to 17 and color floats 20 to 23. Vertices never share slots,
            // which lets RunPack call this in parallel.
            Action<int> packOne = (i) =>
            {
                Point3f p = mesh.Vertices[i];
                int vo = i * 3;
                MainMeshBuffers.Positions[vo + 0] = p.X;
                MainMeshBuffers.Positions[vo + 1] = p.Y;
                MainMeshBuffers.Positions[vo + 2] = p.Z;

                Vector3f n = mesh.Normals[i];
                MainMeshBuffers.Normals[vo + 0] = n.X;
                MainMeshBuffers.Normals[vo + 1] = n.Y;
                MainMeshBuffers.Normals[vo + 2] = n.Z;

                Color c = hasExternalColors ? colors![i] : hasMeshColors ? mesh.VertexColors[i] : Color.White;
                WriteColor(i, paintShaderMode, activeRange, c, MainMeshBuffers.Colors);
            };

            RunPack(forceFull, activeVerts, vc, packOne);

            MainMeshBuffers.BindCpuArrays();
            MainMeshBuffers.MarkDirty(positions: true, normals: true, colors: true);
        }

        /// <summary>
        /// Falls back to the mesh-based packer with the same arguments, so positions then come from
        /// the topology mesh's own vertices.
        /// </summary>
        private void PackMainMeshFromCpuBuffers(Mesh topologyMesh, Vector3[]? positions, Vector3[]? normals, IReadOnlyList<Color>? colors, IReadOnlyList<float>? activeRange, IReadOnlyList<int>? activeVerts, bool forceFull)
        {
            int vc = topologyMesh.Vertices.Count;
            bool paintShaderMode = activeRange != null && activeRange.Count >= vc;
            bool hasExternalColors = colors != null && colors.Count >= vc;
            bool hasSourcePositions = positions != null && positions.Length >= vc;
            bool hasSourceNormals = normals != null && normals.Length >= vc;
            bool hasMeshColors = topologyMesh.VertexColors != null && topologyMesh.VertexColors.Count == vc;

            if (!hasSourcePositions || !hasSourceNormals)
            {
                PackMainMeshFromMesh(topologyMesh, activeRange, colors, activeVerts, forceFull);
                return;
            }

            Action<int> packOne = (i) =>
            {
                var p = positions![i];
                int vo = i * 3;
                MainMeshBuffers.Positions[vo + 0] = p.X;
                MainMeshBuffers.Positions[vo + 1] = p.Y;
                MainMeshBuffers.Positions[vo + 2] = p.Z;

                var n = normals![i];
                MainMeshBuffers.Normals[vo + 0] = n.X;
                MainMeshBuffers.Normals[vo + 1] = n.Y;
                MainMeshBuffers.Normals[vo + 2] = n.Z;

                Color c = hasExternalColors ? colors![i] : hasMeshColors ? topologyMesh.VertexColors[i] : Color.White;
                WriteColor(i, paintShaderMode, activeRange, c, MainMeshBuffers.Colors);
            };

            RunPack(forceFull, activeVerts, vc, packOne);

            MainMeshBuffers.BindCpuArrays();
            MainMeshBuffers.MarkDirty(positions: true, normals: true, colors: true);
        }

        /// <summary>
        /// Returns without binding or dirtying anything when positions or normals are null or
        /// short. BlockCopy lengths are in bytes, so 100 vertices copy 300 floats or 1200 bytes per
        /// array.
        /// </summary>
        private void PackMainMeshFromPackedBuffers(Mesh topologyMesh, float[] positions, float[] normals, float[]? colors)
        {
            int vc = topologyMesh.Vertices.Count;
            int posFloats = vc * 3;
            int normalFloats = vc * 3;
            int colorFloats = vc * 4;

            if (positions == null || normals == null || positions.Length < posFloats || normals.Length < normalFloats)
                return;

            Buffer.BlockCopy(positions, 0, MainMeshBuffers.Positions, 0, posFloats * sizeof(float));
            Buffer.BlockCopy(normals, 0, MainMeshBuffers.Normals, 0, normalFloats * sizeof(float));

            // When colors are missing or shorter than vc * 4 floats, every vertex gets opaque
            // white (1, 1, 1, 1) instead.
            if (colors != null && colors.Length >= colorFloats)
            {
                Buffer.BlockCopy(colors, 0, MainMeshBuffers.Colors, 0, colorFloats * sizeof(float));
            }
            else
            {
                for (int i = 0; i < colorFloats; i += 4)
                {
                    MainMeshBuffers.Colors[i + 0] = 1f;
                    MainMeshBuffers.Colors[i + 1] = 1f;
                    MainMeshBuffers.Colors[i + 2] = 1f;
                    MainMeshBuffers.Colors[i + 3] = 1f;
                }
            }

            MainMeshBuffers.BindCpuArrays();
            MainMeshBuffers.MarkDirty(positions: true, normals: true, colors: true);
        }

        /// <summary>
        /// Normals may be null, but positions and colors are required. An invalid or hidden frame
        /// first tries to keep the previous frame on screen and hides the stream only when no hold
        /// is granted.
        /// </summary>
        private void UpdateLineOverlay(GpuDisplayBufferSet bufferSet, bool visible, int vertexCount, float[] positions, float[] normals, float[] colors, int passId, float lineWidth, bool? depthTesting, bool? depthWriting)
        {
            int posFloats = vertexCount * 3;
            int normalFloats = vertexCount * 3;
            int colorFloats = vertexCount * 4;

            if (!visible || vertexCount <= 0 || positions == null || colors == null || positions.Length < posFloats || colors.Length < colorFloats || (normals != null && normals.Length < normalFloats))
            {
                if (bufferSet.TryHoldPreviousFrame("Holding previous line overlay (pending update)"))
                    return;

                bufferSet.Hide();
                return;
            }

            // A valid frame resets the hold, so the budget set in the constructor starts again
            // after the next gap.
            bufferSet.ResetStaleFrameHold();

            // Line overlays pass an index count of 0.
            bufferSet.Ensure(
                vertexCount,
                0,
                1u,
                passId,
                true,
                depthTesting,
                depthWriting,
                lineWidth,
                true);

            // Copy lengths come from the buffer set's counts after Ensure rather than from the
            // caller's vertexCount.
            posFloats = bufferSet.Counts.PositionFloatCount;
            normalFloats = bufferSet.Counts.NormalFloatCount;
            colorFloats = bufferSet.Counts.ColorFloatCount;

            Buffer.BlockCopy(positions, 0, bufferSet.Positions, 0, posFloats * sizeof(float));
            if (normals != null && normals.Length >= normalFloats)
                Buffer.BlockCopy(normals, 0, bufferSet.Normals, 0, normalFloats * sizeof(float));
            else
                for (int i = 0; i < normalFloats; i += 3)
                {
                    bufferSet.Normals[i + 0] = 0f;
                    bufferSet.Normals[i + 1] = 0f;
                    bufferSet.Normals[i + 2] = 1f;
                }
            Buffer.BlockCopy(colors, 0, bufferSet.Colors, 0, colorFloats * sizeof(float));

            bufferSet.BindCpuArrays();
            bufferSet.MarkDirty(positions: true, normals: true, colors: true);
        }

        /// <summary>
        /// Runs a full pass when forceFull is set or there is no usable active list. More than 256
        /// items go through Parallel.For, and smaller batches run inline.
        /// </summary>
        private static void RunPack(bool forceFull, IReadOnlyList<int>? activeVerts, int vertexCount, Action<int> pack)
        {
            if (forceFull || activeVerts == null || activeVerts.Count == 0)
            {
                if (vertexCount > 256)
                    Parallel.For(0, vertexCount, pack);
                else
                    for (int i = 0; i < vertexCount; i++) pack(i);
                return;
            }

            if (activeVerts.Count > 256)
                Parallel.For(0, activeVerts.Count, idx =>
                {
                    int vi = activeVerts[idx];
                    // Casting to uint rejects negative indices as well as those at or above
                    // vertexCount: -1 becomes 4294967295 and fails the check.
                    if ((uint)vi < (uint)vertexCount) pack(vi);
                });
            else
                for (int idx = 0; idx < activeVerts.Count; idx++)
                {
                    int vi = activeVerts[idx];
                    if ((uint)vi < (uint)vertexCount) pack(vi);
                }
        }

        /// <summary>
        /// In paint-shader mode RGB is zeroed and alpha holds the negated clamped range value minus
        /// 1e-6, so it is strictly negative even when the value is 0: 0 gives -0.000001 and 0.5
        /// gives -0.500001. Otherwise each byte channel is divided by 255, so 255 maps to 1.0 and
        /// 128 to about 0.502.
        /// </summary>
        private static void WriteColor(int index, bool paintShaderMode, IReadOnlyList<float>? activeRange, Color sourceColor, float[] targetColors)
        {
            int co = index * 4;
            if (paintShaderMode)
            {
                float a = Clamp01(activeRange![index]);
                targetColors[co + 0] = 0f;
                targetColors[co + 1] = 0f;
                targetColors[co + 2] = 0f;
                targetColors[co + 3] = -(a + 0.000001f);
            }
            else
            {
                targetColors[co + 0] = sourceColor.R / 255f;
                targetColors[co + 1] = sourceColor.G / 255f;
                targetColors[co + 2] = sourceColor.B / 255f;
                targetColors[co + 3] = sourceColor.A / 255f;
            }
        }

        /// <summary>
        /// NaN fails both comparisons and is returned unchanged.
        /// </summary>
        private static float Clamp01(float x)
        {
            if (x < 0f) return 0f;
            if (x > 1f) return 1f;
            return x;
        }

        /// <summary>
        /// Triangles emit A, B, C. Quads add a second triangle C, D, A, so quad (0, 1, 2, 3) yields
        /// 0, 1, 2, 2, 3, 0. The array size matches the count EnsureMainMeshTopology expects, and a
        /// null mesh gives an empty array.
        /// </summary>
        private static int[] BuildTriangleIndices(Mesh? mesh)
        {
            if (mesh == null)
                return Array.Empty<int>();

            var faces = mesh.Faces;
            var indices = new int[(faces.TriangleCount + faces.QuadCount * 2) * 3];
            int ii = 0;
            for (int fi = 0; fi < faces.Count; fi++)
            {
                var f = faces[fi];
                indices[ii++] = f.A; indices[ii++] = f.B; indices[ii++] = f.C;
                if (f.IsQuad)
                {
                    indices[ii++] = f.C; indices[ii++] = f.D; indices[ii++] = f.A;
                }
            }

            return indices;
        }
    }
}
