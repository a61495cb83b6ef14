/*
 * Turns a Rhino mesh, or topology data that has already been prepared, into a PainterlyMesh whose
 * buffers live on an ILGPU accelerator. FromRhinoMesh runs the topology builder, checks that the
 * vertex count did not change, then hands off to CreateFromBuildData. FromBuildData goes straight
 * to CreateFromBuildData. CreateFromBuildData creates the component lists in a fixed order,
 * computes face normals and then vertex normals, and uploads the vertex positions last. If any
 * step fails, the partly built mesh is disposed. All stages feed one timing list and one progress
 * callback, which is mapped into a sub-range of the caller's 0–1 scale. DisposeWithReport releases
 * the components in four timed groups.
 */
using Aurora.PainterlyTypes.PainterlyMeshTypes.Behaviour;
using Aurora.PainterlyTypes.PainterlyMeshTypes.SpatialSearch;
using Aurora.PainterlyTypes.PainterlyMeshTypes.Topology;
using Aurora.PainterlyTypes.PainterlyMeshTypes.UserInput;
using Aurora.Utilities;
using ILGPU;
using ILGPU.Algorithms;
using ILGPU.Backends.PTX;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Linq;

namespace Aurora.PainterlyTypes
{
    /// <summary>
    /// Holds the milliseconds spent in each of DisposeWithReport's four release groups, plus the
    /// overall time. Each value is a truncated ElapsedMilliseconds, so TotalMs can differ by a few
    /// milliseconds from the sum of the four groups.
    /// </summary>
    sealed class PainterlyMeshDisposeReport
    {
        public long TopologyBuffersMs { get; set; }
        public long SpatialAndMotionMs { get; set; }
        public long NormalAndDisplayMs { get; set; }
        public long OtherStateMs { get; set; }
        public long TotalMs { get; set; }
    }

    /// <summary>
    /// Owns every component list and the device vertex buffer, and Dispose releases all of them.
    /// The class declares no interface, so callers must call Dispose or DisposeWithReport
    /// themselves.
    /// </summary>
    public class PainterlyMesh
    {
        public PainterlyMeshTypes.Topology.PainterlyHalfEdgeList HalfEdges;
        public PainterlyMeshTypes.Topology.PainterlyVertexList Vertices;
        public PainterlyMeshTypes.Behaviour.MotionVectorList MotionVectors;
        public PainterlyMeshTypes.Behaviour.ActiveRangeList ActiveRange;
        public PainterlyMeshTypes.SpatialSearch.SpatialHashList SpatialHash;
        public PainterlyMeshTypes.UserInput.InputVariables InputVariables;
        public PainterlyMeshTypes.UserInput.DirtyVertexBuffers DirtyVertices;
        public PainterlyMeshTypes.Topology.FaceNormals FaceNormals;
        public PainterlyMeshTypes.Topology.PainterlyFaceList Faces; 
        public PainterlyMeshTypes.Topology.Normals Normals;
        public PainterlyMeshTypes.SpatialSearch.SearchList SearchIndices;
        public PainterlyMeshTypes.Behaviour.DevelopabilityState Developability;
        public PainterlyMeshTypes.Behaviour.SharpEdgeDisplayState SharpEdges;
        public PainterlyMeshTypes.Behaviour.DensePreviewDisplayState DensePreview;
        /// <summary>
        /// Device copy of the vertex positions, kept apart from Vertices. It is set by the array
        /// constructor, by updateMeshData and by the last stage of CreateFromBuildData.
        /// </summary>
        public MemoryBuffer1D<Vector3, Stride1D.Dense> deviceVerts;


        /// <summary>
        /// Leaves every field null; CreateFromBuildData fills the fields one stage at a time.
        /// </summary>
        public PainterlyMesh() { }

        /// <summary>
        /// Allocates only deviceVerts. All other components stay null, so the three count
        /// properties report 0 for a mesh built this way.
        /// </summary>
        public PainterlyMesh(Vector3[] verts, Accelerator accelerator)
        {
            deviceVerts = accelerator.Allocate1D(verts);
        }

        /// <summary>
        /// Counts are read from the host-side arrays and fall back to 0 when a component is missing
        /// or disposed. FaceCount takes the first dimension of the two-dimensional face array, i.e.
        /// one row per face.
        /// </summary>
        public int VertexCount => this.Vertices?.hostVertices?.Length ?? 0;
        public int FaceCount => this.Faces?.hostFaces?.GetLength(0) ?? 0;
        public int HalfEdgeCount => this.HalfEdges?.hostHalfEdge?.Length ?? 0;

        /// <summary>
        /// Refreshes the device vertex buffer without touching the host-side Vertices data. If the
        /// length is unchanged (e.g. 1000 to 1000), the new data is copied into the existing
        /// buffer. If it differs (e.g. 1000 to 1200), the old buffer is freed and a new one is
        /// allocated.
        /// </summary>
        public void updateMeshData(Vector3[] verts, Accelerator accelerator)
        {
            if (verts == null)
            {
                throw new ArgumentNullException(nameof(verts));
            }

            if (accelerator == null)
            {
                throw new ArgumentNullException(nameof(accelerator));
            }

            if (deviceVerts != null && deviceVerts.Length == verts.Length)
            {
                deviceVerts.CopyFromCPU(verts);
                return;
            }

            // The old buffer is released before the replacement is allocated so two device copies
            // never coexist; on the first call deviceVerts is null and nothing is disposed.
            deviceVerts?.Dispose();
            deviceVerts = accelerator.Allocate1D(verts);
        }

        /// <summary>
        /// Releases the components in four groups and times each group. Each field is set to null
        /// after its Dispose call, so calling this a second time disposes nothing, and the count
        /// properties then return 0.
        /// </summary>
        internal PainterlyMeshDisposeReport DisposeWithReport()
        {
            PainterlyMeshDisposeReport report = new PainterlyMeshDisposeReport();
            Stopwatch total = Stopwatch.StartNew();
            Stopwatch stageWatch = Stopwatch.StartNew();

            // Topology group: the device vertex buffer together with the half-edge, vertex and
            // face lists.
            deviceVerts?.Dispose();
            HalfEdges?.Dispose();
            Vertices?.Dispose();
            Faces?.Dispose();

            deviceVerts = null;
            HalfEdges = null;
            Vertices = null;
            Faces = null;

            // The same stopwatch is stopped, read and restarted between groups, so each group's
            // time covers only its own Dispose calls.
            stageWatch.Stop(); report.TopologyBuffersMs = stageWatch.ElapsedMilliseconds;
            stageWatch.Restart();

            MotionVectors?.Dispose();
            ActiveRange?.Dispose();
            SpatialHash?.Dispose();
            InputVariables?.Dispose();

            MotionVectors = null;
            ActiveRange = null;
            SpatialHash = null;
            InputVariables = null;

            stageWatch.Stop(); report.SpatialAndMotionMs = stageWatch.ElapsedMilliseconds;
            stageWatch.Restart();

            FaceNormals?.Dispose();
            Normals?.Dispose();
            SharpEdges?.Dispose();
            DensePreview?.Dispose();

            FaceNormals = null;
            Normals = null;
            SharpEdges = null;
            DensePreview = null;

            stageWatch.Stop(); report.NormalAndDisplayMs = stageWatch.ElapsedMilliseconds;
            stageWatch.Restart();

            SearchIndices?.Dispose();
            DirtyVertices?.Dispose();
            Developability?.Dispose();

            SearchIndices = null;
            DirtyVertices = null;
            Developability = null;

            stageWatch.Stop(); report.OtherStateMs = stageWatch.ElapsedMilliseconds;
            total.Stop(); report.TotalMs = total.ElapsedMilliseconds;
            return report;
        }

        /// <summary>
        /// Same release as DisposeWithReport; the timing report is thrown away.
        /// </summary>
        public void Dispose()
        {
            DisposeWithReport();
        }


        /// <summary>
        /// Progress runs in two bands. The topology builder's local 0–1 progress is mapped to
        /// 0.05–0.50 through 0.05 + p * 0.45, so p = 0.5 reports 0.275. Container creation then
        /// reports within 0.60–0.98.
        /// </summary>
        public static PainterlyMesh FromRhinoMesh(Rhino.Geometry.Mesh sourceMesh, Accelerator accelerator, int topoDepth = 16, int mouseSampleDepth = 25, bool TriangleFacesOnly = true, Action<float, string> progress = null, bool duplicateSourceMesh = true, bool compactWorkingMesh = true)
        {
            if (sourceMesh == null) throw new ArgumentNullException(nameof(sourceMesh));
            if (accelerator == null) throw new ArgumentNullException(nameof(accelerator));

            Stopwatch totalWatch = Stopwatch.StartNew();
            List<KeyValuePair<string, long>> stageTimings = new List<KeyValuePair<string, long>>(16);
            // Times one action, appends its label and milliseconds to stageTimings, and writes the
            // result to the debug log. The same list goes on to CreateFromBuildData, so the final
            // ranked timings include the builder stage.
            long LogStage(string label, Action action)
            {
                Stopwatch w = Stopwatch.StartNew();
                action();
                w.Stop();
                stageTimings.Add(new KeyValuePair<string, long>(label, w.ElapsedMilliseconds));
                ResetDebugLog.Write("PainterlyMesh.FromRhinoMesh", $"{label}: {w.ElapsedMilliseconds}ms");
                return w.ElapsedMilliseconds;
            }

            ResetDebugLog.Write("PainterlyMesh.FromRhinoMesh", "Begin build from Rhino mesh");
            ResetDebugLog.WriteMeshSummary("PainterlyMesh.FromRhinoMesh", "Source mesh", sourceMesh);

            progress?.Invoke(0.02f, "Preparing PainterlyMesh source mesh");
            PainterlyMeshTypes.Topology.PainterlyMeshTopologyBuilder.BuildData build = null;

            // build is assigned inside the lambda. If Build throws, the exception leaves this
            // method before CreateFromBuildData has created anything.
            LogStage("Topology Builder", () =>
            {
                build = PainterlyMeshTopologyBuilder.Build(
                    sourceMesh,
                    topoDepth,
                    TriangleFacesOnly,
                    (localProgress, localLabel) => progress?.Invoke(0.05f + (localProgress * 0.45f), localLabel),
                    duplicateSourceMesh,
                    compactWorkingMesh, accelerator);
            });

            // The built data must keep one vertex per source vertex. A mismatch, e.g. 500 source
            // vertices against 480 built, throws here, before CreateFromBuildData creates any
            // PainterlyMesh buffers.
            if (build.Vertices.Length != sourceMesh.Vertices.Count)
            {
                throw new InvalidOperationException(
                    $"PainterlyMesh build changed vertex count during reset (source={sourceMesh.Vertices.Count}, built={build.Vertices.Length}).");
            }

            ResetDebugLog.WriteTopologySummary(
                "PainterlyMesh.FromRhinoMesh",
                "Build data",
                build.Vertices?.Length ?? 0,
                build.Faces?.GetLength(0) ?? 0,
                build.HalfEdges?.Length ?? 0,
                topoDepth,
                build.ConnectedVertices,
                build.ConnectedVertexCounts,
                build.NakedVertexFlags,
                build.BorderRange);

            progress?.Invoke(0.56f, "Creating PainterlyMesh container");
            // totalWatch was started before the builder ran, so the total logged at the end
            // includes topology building as well as container creation.
            PainterlyMesh result = CreateFromBuildData(build, accelerator, topoDepth, mouseSampleDepth, progress, "PainterlyMesh.FromRhinoMesh", totalWatch, stageTimings, 0.60f, 0.98f);
            progress?.Invoke(1.0f, "PainterlyMesh core build complete");
            return result;
        }

        /// <summary>
        /// Skips the topology builder and the vertex-count check and trusts the supplied data.
        /// Progress is mapped to 0.05–0.97, and scope labels every log line.
        /// </summary>
        public static PainterlyMesh FromBuildData(PainterlyMeshTypes.Topology.PainterlyMeshTopologyBuilder.BuildData build, Accelerator accelerator, int topoDepth = 16, int mouseSampleDepth = 25, Action<float, string> progress = null, string scope = "PainterlyMesh.FromBuildData")
        {
            if (build == null) throw new ArgumentNullException(nameof(build));
            if (accelerator == null) throw new ArgumentNullException(nameof(accelerator));

            Stopwatch totalWatch = Stopwatch.StartNew();
            List<KeyValuePair<string, long>> stageTimings = new List<KeyValuePair<string, long>>(16);
            ResetDebugLog.Write(scope, "Begin build from prepared topology data");
            ResetDebugLog.WriteTopologySummary(
                scope,
                "Build data",
                build.Vertices?.Length ?? 0,
                build.Faces?.GetLength(0) ?? 0,
                build.HalfEdges?.Length ?? 0,
                topoDepth,
                build.ConnectedVertices,
                build.ConnectedVertexCounts,
                build.NakedVertexFlags,
                build.BorderRange);

            PainterlyMesh result = CreateFromBuildData(build, accelerator, topoDepth, mouseSampleDepth, progress, scope, totalWatch, stageTimings, 0.05f, 0.97f);
            progress?.Invoke(1.0f, "PainterlyMesh core build complete");
            return result;
        }

        /// <summary>
        /// Shared back end of both factories. It requires every runtime array except AdjacentFaces.
        /// When AdjacentFaces is null, the face list is created without it, and the log entry
        /// records "RebuiltFromHalfEdges" instead of "PrebuiltFromBuildData".
        /// </summary>
        private static PainterlyMesh CreateFromBuildData(PainterlyMeshTypes.Topology.PainterlyMeshTopologyBuilder.BuildData build, Accelerator accelerator, int topoDepth, int mouseSampleDepth, Action<float, string> progress, string scope, Stopwatch totalWatch, List<KeyValuePair<string, long>> stageTimings, float startProgress, float endProgress)
        {
            if (build == null) throw new ArgumentNullException(nameof(build));
            if (accelerator == null) throw new ArgumentNullException(nameof(accelerator));
            if (build.Vertices == null || build.OriginalVertices == null || build.ConnectedVertices == null || build.ConnectedVertexCounts == null || build.ConnectedFaces == null || build.ConnectedFaceCounts == null || build.NakedVertexFlags == null || build.BorderRange == null || build.Faces == null || build.HalfEdges == null)
            {
                throw new InvalidOperationException("BuildData is missing required PainterlyMesh runtime arrays.");
            }

            long LogStage(string label, Action action)
            {
                Stopwatch w = Stopwatch.StartNew();
                action();
                w.Stop();
                stageTimings.Add(new KeyValuePair<string, long>(label, w.ElapsedMilliseconds));
                ResetDebugLog.Write(scope, $"{label}: {w.ElapsedMilliseconds}ms");
                return w.ElapsedMilliseconds;
            }

            // Clamps t to [0, 1] and maps it linearly into the caller's band. With start 0.60 and
            // end 0.98, t = 0.5 gives 0.60 + 0.38 * 0.5 = 0.79, and t = 1.4 is clamped to 0.98.
            float mapProgress(float t) => startProgress + ((endProgress - startProgress) * Math.Max(0.0f, Math.Min(1.0f, t)));

            int vCount = build.Vertices.Length;
            int fCount = build.Faces.GetLength(0);

            if (progress != null) progress(mapProgress(0.00f), "Creating PainterlyMesh container");
            PainterlyMesh pMesh = new PainterlyMesh();
            // Stage order matters. Face normals read Vertices and Faces, and vertex normals read
            // FaceNormals, so those three stages must stay ahead of the two calculations.
            try
            {
            if (progress != null) progress(mapProgress(0.15f), "Creating Painterly vertex buffers");
            LogStage("PainterlyVertexList Build", () =>
            {
                pMesh.Vertices = new PainterlyMeshTypes.Topology.PainterlyVertexList(build, accelerator, topoDepth);
            });
            if (progress != null) progress(mapProgress(0.30f), "Allocating motion and active-range buffers");
            LogStage("Motion + ActiveRange Buffers", () =>
            {
                // Both motion and active-range buffers hold one entry per vertex.
                pMesh.MotionVectors = new PainterlyMeshTypes.Behaviour.MotionVectorList(vCount, accelerator);
                pMesh.ActiveRange = new PainterlyMeshTypes.Behaviour.ActiveRangeList(vCount, accelerator);
            });
            if (progress != null) progress(mapProgress(0.45f), "Allocating user-input and spatial buffers");
            LogStage("Input + Spatial Buffers", () =>
            {
                Stopwatch inputWatch = Stopwatch.StartNew();
                // mouseSampleDepth is passed only to the user-input buffers; topoDepth is passed
                // only to the vertex list.
                pMesh.InputVariables = new PainterlyMeshTypes.UserInput.InputVariables(vCount, accelerator, mouseSampleDepth);
                inputWatch.Stop();

                Stopwatch spatialWatch = Stopwatch.StartNew();
                pMesh.SpatialHash = new PainterlyMeshTypes.SpatialSearch.SpatialHashList(vCount, accelerator);
                spatialWatch.Stop();
                ResetDebugLog.Write(scope, $"  -> Input + Spatial detail | InputVariables={inputWatch.ElapsedMilliseconds}ms | SpatialHash={spatialWatch.ElapsedMilliseconds}ms");
            });
            if (progress != null) progress(mapProgress(0.58f), "Allocating normal-analysis buffers");
            LogStage("Normal Buffer Allocation", () =>
            {
                // Face normals hold one entry per face row, and vertex normals hold one entry per
                // vertex.
                pMesh.FaceNormals = new PainterlyMeshTypes.Topology.FaceNormals(fCount, accelerator);
                pMesh.Normals = new PainterlyMeshTypes.Topology.Normals(vCount, accelerator);
            });
            if (progress != null) progress(mapProgress(0.67f), "Allocating developability buffers");
            LogStage("Developability Buffers", () =>
            {
                // Developability state is given both the face count and the vertex count.
                pMesh.Developability = new PainterlyMeshTypes.Behaviour.DevelopabilityState(fCount, vCount, accelerator);
            });
            if (progress != null) progress(mapProgress(0.75f), "Creating face and halfedge topology");
            LogStage("Face + HalfEdge Topology", () =>
            {
                Stopwatch halfEdgeWatch = Stopwatch.StartNew();
                pMesh.HalfEdges = new PainterlyMeshTypes.Topology.PainterlyHalfEdgeList(build.HalfEdges, accelerator);
                halfEdgeWatch.Stop();

                Stopwatch faceTopoWatch = Stopwatch.StartNew();
                pMesh.Faces = new PainterlyMeshTypes.Topology.PainterlyFaceList(build.Faces, build.HalfEdges, build.AdjacentFaces, accelerator);
                faceTopoWatch.Stop();

                Stopwatch sharpWatch = Stopwatch.StartNew();
                // Sized to one entry per pair of half-edges, using integer division: 6000
                // half-edges gives 3000 entries, and 6001 also gives 3000.
                pMesh.SharpEdges = new PainterlyMeshTypes.Behaviour.SharpEdgeDisplayState(Math.Max(0, pMesh.HalfEdges.hostHalfEdge.Length / 2), accelerator);
                sharpWatch.Stop();
                ResetDebugLog.Write(scope, $"  -> Face + HalfEdge detail | HalfEdgeUpload={halfEdgeWatch.ElapsedMilliseconds}ms | FaceTopology={faceTopoWatch.ElapsedMilliseconds}ms | SharpEdgeBuffers={sharpWatch.ElapsedMilliseconds}ms | AdjacentFaceSource={(build.AdjacentFaces != null ? "PrebuiltFromBuildData" : "RebuiltFromHalfEdges")}");
            });
            if (progress != null) progress(mapProgress(0.86f), "Calculating face normals");
            LogStage("Face Normal Calculation", () =>
            {
                // Requires the Vertices and Faces lists created by the earlier stages.
                pMesh.FaceNormals.calculateFaceNormals(pMesh.Vertices, pMesh.Faces, accelerator);
            });
            if (progress != null) progress(mapProgress(0.93f), "Calculating vertex normals");
            LogStage("Vertex Normal Calculation", () =>
            {
                // Takes the face normals just computed, so it must run after the face-normal
                // stage.
                pMesh.Normals.calculateVertexNormals(pMesh.Vertices, pMesh.Faces, pMesh.FaceNormals, accelerator);
            });
            if (progress != null) progress(mapProgress(0.97f), "Uploading final vertex buffers to the accelerator");
            LogStage("Final Vertex Upload", () =>
            {
                // The device vertex buffer is allocated from build.Vertices as the last stage. A
                // failure in any earlier stage therefore leaves deviceVerts null.
                pMesh.deviceVerts = accelerator.Allocate1D(build.Vertices);
            });
            }
            catch
            {
                // Releases whatever stages had already been created; fields never assigned are
                // still null and are skipped by the null-conditional calls. The bare throw then
                // rethrows the original exception with its stack trace.
                pMesh.Dispose();
                throw;
            }

            // Timing totals and the ranked report are written only when every stage succeeded.
            totalWatch.Stop();
            stageTimings.Add(new KeyValuePair<string, long>($"{scope} Total", totalWatch.ElapsedMilliseconds));
            ResetDebugLog.WriteRankedTimings(scope, stageTimings, "Top reset timings:");
            ResetDebugLog.Write(scope, $"Build complete in {totalWatch.ElapsedMilliseconds}ms");

            return pMesh;
        }


    }

}
