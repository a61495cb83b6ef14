/*
 * Copies a FaceAdjacencyMesh's host records into a FaceAdjacencyRuntime that keeps one array per
 * attribute, and builds count-check reports for such a runtime. Create checks its input and sizes
 * each array to the larger of stored capacity and live count. It copies vertices before faces,
 * because face normals read the copied positions, then gives each vertex a seed face and corner,
 * takes vertex normals from the working Rhino mesh or averages them from faces, copies frontier
 * edges and times each section. Verify builds the dense preview on a worker task while exporting a
 * Rhino mesh, then compares counts through CreateReport and names the slowest stage.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Aurora.PainterlyTypes;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;

namespace Aurora.MeshCore
{
    public static class FaceAdjacencyRuntimeFactory
    {
        /// <summary>
        /// Same as the reporting overload, with the timing report thrown away.
        /// </summary>
        public static FaceAdjacencyRuntime Create(FaceAdjacencyMesh mesh)
        {
            return Create(mesh, out _);
        }

        /// <summary>
        /// Throws before any allocation when the mesh or its host face or vertex array is null; on
        /// success every timing field of createReport is set.
        /// </summary>
        public static FaceAdjacencyRuntime Create(FaceAdjacencyMesh mesh, out FaceAdjacencyRuntimeCreateReport createReport)
        {
            if (mesh == null)
                throw new ArgumentNullException(nameof(mesh));
            if (mesh.HostFaces == null)
                throw new ArgumentException("FaceAdjacencyMesh.HostFaces is null.", nameof(mesh));
            if (mesh.HostVertices == null)
                throw new ArgumentException("FaceAdjacencyMesh.HostVertices is null.", nameof(mesh));

            createReport = new FaceAdjacencyRuntimeCreateReport();
            Stopwatch totalWatch = Stopwatch.StartNew();
            // Arrays are never shorter than the live count, even when the stored capacity is
            // smaller: capacity 100 with 120 faces gives 120-long arrays. Slots past the count
            // keep default values.
            int faceCapacity = Math.Max(mesh.FaceCapacity, mesh.FaceCount);
            int vertexCapacity = Math.Max(mesh.VertexCapacity, mesh.VertexCount);
            int frontierCapacity = Math.Max(mesh.FrontierCapacity, mesh.FrontierEdgeCount);

            FaceAdjacencyRuntime runtime = new FaceAdjacencyRuntime
            {
                FaceCount = mesh.FaceCount,
                VertexCount = mesh.VertexCount,
                FrontierEdgeCount = mesh.FrontierEdgeCount,
                FaceCapacity = faceCapacity,
                VertexCapacity = vertexCapacity,
                FrontierCapacity = frontierCapacity,
                FaceWritePtr = mesh.FaceWritePtr,
                VertexWritePtr = mesh.VertexWritePtr,
                FrontierWritePtr = mesh.FrontierWritePtr,
                InteriorWatermark = mesh.InteriorWatermark,
                FaceVertexA = new int[faceCapacity],
                FaceVertexB = new int[faceCapacity],
                FaceVertexC = new int[faceCapacity],
                AdjFace0 = new int[faceCapacity],
                AdjFace1 = new int[faceCapacity],
                AdjFace2 = new int[faceCapacity],
                AdjacentEdgeSlotsPacked = new byte[faceCapacity],
                FaceFlags = new ushort[faceCapacity],
                FaceGeneration = new byte[faceCapacity],
                FaceActivity = new float[faceCapacity],
                FaceNormals = new Vector3[faceCapacity],
                VertexPositions = new Vector3[vertexCapacity],
                VertexNormals = new Vector3[vertexCapacity],
                VertexFrontierNormals = new Vector3[vertexCapacity],
                VertexActivity = new float[vertexCapacity],
                VertexFlags = new ushort[vertexCapacity],
                VertexSeedFace = new int[vertexCapacity],
                VertexSeedCorner = new byte[vertexCapacity],
                FrontierFaceIndices = new int[frontierCapacity],
                FrontierEdgeSlots = new byte[frontierCapacity],
                FrontierGrowthDirections = new Vector3[frontierCapacity],
            };

            Stopwatch sectionWatch = Stopwatch.StartNew();
            // Seed face -1 and corner 255 mark a vertex with no seed. AssignSeed tests for -1, and
            // CreateReport counts a vertex as seeded only when face >= 0 and corner <= 2, so this
            // fill has to run before the seed loop.
            Fill(runtime.VertexSeedFace, -1);
            Fill(runtime.VertexSeedCorner, 255);
            sectionWatch.Stop();
            createReport.SeedInitMs = sectionWatch.ElapsedMilliseconds;

            sectionWatch.Restart();
            // Parallel.For returns only after every iteration has finished, so all positions are
            // in place before the face loop reads them. Vertex normals are not copied here; they
            // are filled in a later section.
            Parallel.For(0, mesh.VertexCount, vertexIndex =>
            {
                GPUVertex hostVertex = mesh.HostVertices[vertexIndex];
                runtime.VertexPositions[vertexIndex] = hostVertex.Position;
                runtime.VertexFrontierNormals[vertexIndex] = hostVertex.FrontierNormal;
                runtime.VertexActivity[vertexIndex] = hostVertex.Activity;
                runtime.VertexFlags[vertexIndex] = hostVertex.Flags;
            });
            sectionWatch.Stop();
            createReport.VertexCopyMs = sectionWatch.ElapsedMilliseconds;

            sectionWatch.Restart();
            // Each iteration writes only its own face slot, so the parallel writes never overlap.
            // Vertex indices from the host face are used directly to read positions and must lie
            // within the vertex arrays.
            Parallel.For(0, mesh.FaceCount, faceIndex =>
            {
                GPUFace hostFace = mesh.HostFaces[faceIndex];
                runtime.FaceVertexA[faceIndex] = hostFace.Vertices.x;
                runtime.FaceVertexB[faceIndex] = hostFace.Vertices.y;
                runtime.FaceVertexC[faceIndex] = hostFace.Vertices.z;
                runtime.AdjFace0[faceIndex] = hostFace.AdjacentFaces.x;
                runtime.AdjFace1[faceIndex] = hostFace.AdjacentFaces.y;
                runtime.AdjFace2[faceIndex] = hostFace.AdjacentFaces.z;
                runtime.AdjacentEdgeSlotsPacked[faceIndex] = hostFace.AdjacentEdgeSlots;
                runtime.FaceFlags[faceIndex] = hostFace.Flags;
                runtime.FaceGeneration[faceIndex] = hostFace.Generation;
                runtime.FaceActivity[faceIndex] = hostFace.Activity;

                Vector3 a = runtime.VertexPositions[hostFace.Vertices.x];
                Vector3 b = runtime.VertexPositions[hostFace.Vertices.y];
                Vector3 c = runtime.VertexPositions[hostFace.Vertices.z];
                Vector3 ab = b - a;
                Vector3 ac = c - a;
                // AB x AC points along the right-hand normal of the winding A, B, C. A degenerate
                // triangle gives a zero vector and takes the +Z fallback.
                Vector3 cross = Vector3.Cross(ab, ac);
                runtime.FaceNormals[faceIndex] = SafeNormalize(cross, new Vector3(0f, 0f, 1f));
            });
            sectionWatch.Stop();
            createReport.FaceCopyMs = sectionWatch.ElapsedMilliseconds;

            sectionWatch.Restart();
            // Kept sequential because AssignSeed checks a slot and then writes it. The lowest face
            // index that touches a vertex wins: if vertex 7 is corner B of face 3 and corner A of
            // face 9, its seed is face 3, corner 1.
            for (int faceIndex = 0; faceIndex < mesh.FaceCount; faceIndex++)
            {
                AssignSeed(runtime, runtime.FaceVertexA[faceIndex], faceIndex, 0);
                AssignSeed(runtime, runtime.FaceVertexB[faceIndex], faceIndex, 1);
                AssignSeed(runtime, runtime.FaceVertexC[faceIndex], faceIndex, 2);
            }
            sectionWatch.Stop();
            createReport.SeedAssignMs = sectionWatch.ElapsedMilliseconds;

            // Face normals were already computed inside the face copy, so no separate time is
            // recorded for them.
            createReport.FaceNormalsMs = 0L;

            sectionWatch.Restart();
            Mesh workingMesh = mesh.WorkingMesh;
            // Rhino normals are used only when their count equals VertexCount exactly, so that
            // Rhino index i matches runtime vertex i; otherwise the normals are averaged from face
            // normals.
            if (workingMesh != null &&
                workingMesh.Normals != null &&
                workingMesh.Normals.Count == mesh.VertexCount)
            {
                Parallel.For(0, mesh.VertexCount, vertexIndex =>
                {
                    Vector3f rhinoNormal = workingMesh.Normals[vertexIndex];
                    runtime.VertexNormals[vertexIndex] = SafeNormalize(
                        new Vector3(rhinoNormal.X, rhinoNormal.Y, rhinoNormal.Z),
                        new Vector3(0f, 0f, 1f));
                });
                createReport.VertexNormalsSource = "WorkingMeshVertexNormals";
            }
            else
            {
                // The computed array has VertexCount entries and is copied into the capacity-sized
                // array, so slots past the count stay zero.
                Vector3[] computedVertexNormals = ComputeVertexNormals(runtime, runtime.FaceNormals);
                for (int vertexIndex = 0; vertexIndex < mesh.VertexCount; vertexIndex++)
                    runtime.VertexNormals[vertexIndex] = computedVertexNormals[vertexIndex];
                createReport.VertexNormalsSource = "ComputedFromFaces";
            }
            sectionWatch.Stop();
            createReport.VertexNormalsMs = sectionWatch.ElapsedMilliseconds;

            sectionWatch.Restart();
            // Reads FrontierEdgeCount entries from HostFrontierEdges, one slot per iteration.
            Parallel.For(0, mesh.FrontierEdgeCount, frontierIndex =>
            {
                FrontierEdge hostFrontier = mesh.HostFrontierEdges[frontierIndex];
                runtime.FrontierFaceIndices[frontierIndex] = hostFrontier.FaceIndex;
                runtime.FrontierEdgeSlots[frontierIndex] = hostFrontier.EdgeSlot;
                runtime.FrontierGrowthDirections[frontierIndex] = hostFrontier.GrowthDirection;
            });
            sectionWatch.Stop();
            createReport.FrontierCopyMs = sectionWatch.ElapsedMilliseconds;

            totalWatch.Stop();
            createReport.TotalMs = totalWatch.ElapsedMilliseconds;
            return runtime;
        }

        /// <summary>
        /// Builds the preview and the export mesh, but returns only the report.
        /// </summary>
        public static FaceAdjacencyRuntimeFoundationReport Verify(FaceAdjacencyRuntime runtime)
        {
            return Verify(
                runtime,
                out FaceAdjacencyDensePreview _,
                out Mesh _,
                materializePreview: true);
        }

        /// <summary>
        /// Builds a report from a preview and mesh the caller supplies, without building or timing
        /// anything; the timing fields keep their defaults. With the default previewMaterialized of
        /// true, a null preview makes PreviewCountParity false.
        /// </summary>
        public static FaceAdjacencyRuntimeFoundationReport Describe(
            FaceAdjacencyRuntime runtime,
            FaceAdjacencyDensePreview preview = null,
            Mesh exportMesh = null,
            bool previewMaterialized = true)
        {
            if (runtime == null)
                throw new ArgumentNullException(nameof(runtime));

            FaceAdjacencyRuntimeFoundationReport report = CreateReport(
                runtime,
                preview,
                exportMesh,
                previewMaterialized);
            report.DominantStage = "Describe";
            report.DominantStageMs = 0L;
            return report;
        }

        public static FaceAdjacencyRuntimeFoundationReport Verify(
            FaceAdjacencyRuntime runtime,
            out FaceAdjacencyDensePreview preview,
            out Mesh exportMesh)
        {
            return Verify(runtime, out preview, out exportMesh, materializePreview: true);
        }

        public static FaceAdjacencyRuntimeFoundationReport Verify(
            FaceAdjacencyRuntime runtime,
            out FaceAdjacencyDensePreview preview,
            out Mesh exportMesh,
            bool materializePreview)
        {
            if (runtime == null)
                throw new ArgumentNullException(nameof(runtime));

            Stopwatch totalWatch = Stopwatch.StartNew();
            preview = null;
            Task<PreviewBuildSnapshot> previewTask = null;
            // The preview is built on the thread pool while ToRhinoMesh runs on the calling
            // thread, so the two overlap in time.
            if (materializePreview)
            {
                previewTask = Task.Run(() =>
                {
                    Stopwatch previewWatch = Stopwatch.StartNew();
                    FaceAdjacencyDensePreview builtPreview = runtime.BuildDensePreview();
                    previewWatch.Stop();
                    return new PreviewBuildSnapshot
                    {
                        Preview = builtPreview,
                        ElapsedMs = previewWatch.ElapsedMilliseconds
                    };
                });
            }

            Stopwatch exportWatch = Stopwatch.StartNew();
            exportMesh = runtime.ToRhinoMesh(out FaceAdjacencyRhinoMeshBuildReport exportBuildReport);
            exportWatch.Stop();

            PreviewBuildSnapshot previewBuildSnapshot = null;
            if (previewTask != null)
            {
                // Blocks until the preview task has finished. GetAwaiter().GetResult() rethrows
                // the task's own exception instead of an AggregateException.
                previewBuildSnapshot = previewTask.GetAwaiter().GetResult();
                preview = previewBuildSnapshot.Preview;
            }

            Stopwatch reportWatch = Stopwatch.StartNew();
            FaceAdjacencyRuntimeFoundationReport foundationReport = CreateReport(
                runtime,
                preview,
                exportMesh,
                materializePreview);
            reportWatch.Stop();

            totalWatch.Stop();
            // Preview time is 0 when no preview task ran.
            foundationReport.PreviewBuildMs = previewBuildSnapshot?.ElapsedMs ?? 0L;
            foundationReport.ExportBuildMs = exportWatch.ElapsedMilliseconds;
            foundationReport.ReportBuildMs = reportWatch.ElapsedMilliseconds;
            foundationReport.TotalVerifyMs = totalWatch.ElapsedMilliseconds;
            foundationReport.PreviewBuiltInParallel = previewTask != null;
            ApplyExportBuildReport(foundationReport, exportBuildReport);
            // Runs last, because it compares the stage timings set just above.
            SetDominantStage(foundationReport);
            return foundationReport;
        }

        /// <summary>
        /// Success is always true here. Only the parity flags show whether counts matched, and each
        /// expected count is taken from the runtime arrays, not from the preview or mesh.
        /// </summary>
        private static FaceAdjacencyRuntimeFoundationReport CreateReport(
            FaceAdjacencyRuntime runtime,
            FaceAdjacencyDensePreview preview,
            Mesh exportMesh,
            bool previewMaterialized)
        {
            int nonNullSeedVertices = 0;
            for (int vertexIndex = 0; vertexIndex < runtime.VertexCount; vertexIndex++)
            {
                if (runtime.VertexSeedFace[vertexIndex] >= 0 &&
                    runtime.VertexSeedCorner[vertexIndex] <= 2)
                {
                    nonNullSeedVertices++;
                }
            }

            // Clamped to the range 0 to min(VertexCount, VertexWritePtr): VertexCount 50 with
            // write pointer 40 expects 40, and a negative pointer expects 0.
            int expectedExportVertexCount = Math.Max(0, Math.Min(runtime.VertexCount, runtime.VertexWritePtr));
            int expectedExportFaceCount = CountLiveFaces(runtime);
            // The preview is expected to hold three unshared vertices per live face, so 10 live
            // faces expect 30 vertices and 10 triangles.
            int expectedPreviewVertexCount = expectedExportFaceCount * 3;
            int expectedPreviewTriangleCount = expectedExportFaceCount;
            // When no preview was asked for, preview parity counts as met.
            bool previewCountParity = previewMaterialized
                ? (preview != null && preview.VertexCount == expectedPreviewVertexCount && preview.TriangleCount == expectedPreviewTriangleCount)
                : true;

            return new FaceAdjacencyRuntimeFoundationReport
            {
                Success = true,
                FaceCount = runtime.FaceCount,
                VertexCount = runtime.VertexCount,
                FrontierEdgeCount = runtime.FrontierEdgeCount,
                FaceWritePtr = runtime.FaceWritePtr,
                VertexWritePtr = runtime.VertexWritePtr,
                FrontierWritePtr = runtime.FrontierWritePtr,
                InteriorWatermark = runtime.InteriorWatermark,
                PreviewVertexCount = preview?.VertexCount ?? 0,
                PreviewTriangleCount = preview?.TriangleCount ?? 0,
                ExpectedPreviewVertexCount = expectedPreviewVertexCount,
                ExpectedPreviewTriangleCount = expectedPreviewTriangleCount,
                PreviewCountParity = previewCountParity,
                PreviewMaterialized = previewMaterialized && preview != null,
                ExportVertexCount = exportMesh?.Vertices.Count ?? 0,
                ExportFaceCount = exportMesh?.Faces.Count ?? 0,
                ExportCountParity = exportMesh != null &&
                                    exportMesh.Vertices.Count == expectedExportVertexCount &&
                                    exportMesh.Faces.Count == expectedExportFaceCount,
                SeedCoverageParity = nonNullSeedVertices == runtime.VertexCount,
                DominantStage = "Report",
                DominantStageMs = 0L
            };
        }

        /// <summary>
        /// Starts from the preview time and takes a later stage only when it is strictly slower, so
        /// ties go to the earlier stage: preview 12, export 12 and report 3 give PreviewBuild at 12
        /// ms.
        /// </summary>
        private static void SetDominantStage(FaceAdjacencyRuntimeFoundationReport report)
        {
            if (report == null)
                return;

            string dominantStage = "PreviewBuild";
            long dominantStageMs = report.PreviewBuildMs;
            ConsiderStage(report.ExportBuildMs, "ExportBuild", ref dominantStage, ref dominantStageMs);
            ConsiderStage(report.ReportBuildMs, "ReportBuild", ref dominantStage, ref dominantStageMs);
            report.DominantStage = dominantStage;
            report.DominantStageMs = dominantStageMs;
        }

        private static void ConsiderStage(
            long candidateMs,
            string candidateStage,
            ref string dominantStage,
            ref long dominantStageMs)
        {
            if (candidateMs > dominantStageMs)
            {
                dominantStage = candidateStage;
                dominantStageMs = candidateMs;
            }
        }

        /// <summary>
        /// Copies the export's own sub-timings and live counts into the foundation report; does
        /// nothing if either report is null.
        /// </summary>
        private static void ApplyExportBuildReport(
            FaceAdjacencyRuntimeFoundationReport foundationReport,
            FaceAdjacencyRhinoMeshBuildReport exportBuildReport)
        {
            if (foundationReport == null || exportBuildReport == null)
                return;

            foundationReport.ExportLiveVertexCount = exportBuildReport.LiveVertexCount;
            foundationReport.ExportLiveFaceCount = exportBuildReport.LiveFaceCount;
            foundationReport.ExportCountLiveFacesMs = exportBuildReport.CountLiveFacesMs;
            foundationReport.ExportVertexFillMs = exportBuildReport.VertexFillMs;
            foundationReport.ExportFaceFillMs = exportBuildReport.FaceFillMs;
            foundationReport.ExportNormalFillMs = exportBuildReport.NormalFillMs;
            foundationReport.ExportCompactMs = exportBuildReport.CompactMs;
        }

        /// <summary>
        /// Carries the built preview and its elapsed time out of the worker task in a single
        /// result.
        /// </summary>
        private sealed class PreviewBuildSnapshot
        {
            public FaceAdjacencyDensePreview Preview;
            public long ElapsedMs;
        }

        /// <summary>
        /// Corner 0, 1 and 2 stand for vertex A, B and C of the face. Out-of-range vertex indices
        /// are skipped, and a vertex that already has a seed keeps it.
        /// </summary>
        private static void AssignSeed(FaceAdjacencyRuntime runtime, int vertexIndex, int faceIndex, byte corner)
        {
            if (vertexIndex < 0 || vertexIndex >= runtime.VertexSeedFace.Length)
                return;
            if (runtime.VertexSeedFace[vertexIndex] >= 0)
                return;

            runtime.VertexSeedFace[vertexIndex] = faceIndex;
            runtime.VertexSeedCorner[vertexIndex] = corner;
        }

        /// <summary>
        /// Same AB x AC formula as the face copy in Create, returning a new array of FaceCount unit
        /// normals.
        /// </summary>
        private static Vector3[] ComputeFaceNormals(FaceAdjacencyRuntime runtime)
        {
            Vector3[] normals = new Vector3[runtime.FaceCount];
            Parallel.For(0, runtime.FaceCount, i =>
            {
                Vector3 a = runtime.VertexPositions[runtime.FaceVertexA[i]];
                Vector3 b = runtime.VertexPositions[runtime.FaceVertexB[i]];
                Vector3 c = runtime.VertexPositions[runtime.FaceVertexC[i]];
                Vector3 ab = b - a;
                Vector3 ac = c - a;
                Vector3 cross = Vector3.Cross(ab, ac);
                normals[i] = SafeNormalize(cross, new Vector3(0f, 0f, 1f));
            });
            return normals;
        }

        /// <summary>
        /// Counts faces below min(FaceCount, FaceWritePtr) that lack the Dead flag: FaceCount 8,
        /// write pointer 6 and one dead face among the first 6 give 5.
        /// </summary>
        private static int CountLiveFaces(FaceAdjacencyRuntime runtime)
        {
            int faceCount = Math.Max(0, Math.Min(runtime.FaceCount, runtime.FaceWritePtr));
            int liveCount = 0;
            for (int faceIndex = 0; faceIndex < faceCount; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) == 0)
                    liveCount++;
            }

            return liveCount;
        }

        /// <summary>
        /// An unweighted average: each incident face adds its unit normal once, whatever its area.
        /// The sums run sequentially because several faces add into the same vertex slot. Dividing
        /// by the count does not change the direction, and a vertex with no faces gets +Z.
        /// </summary>
        private static Vector3[] ComputeVertexNormals(FaceAdjacencyRuntime runtime, Vector3[] faceNormals)
        {
            Vector3[] sums = new Vector3[runtime.VertexCount];
            int[] counts = new int[runtime.VertexCount];
            for (int faceIndex = 0; faceIndex < runtime.FaceCount; faceIndex++)
            {
                Vector3 n = faceNormals[faceIndex];

                int a = runtime.FaceVertexA[faceIndex];
                int b = runtime.FaceVertexB[faceIndex];
                int c = runtime.FaceVertexC[faceIndex];

                sums[a] += n; counts[a]++;
                sums[b] += n; counts[b]++;
                sums[c] += n; counts[c]++;
            }

            Vector3[] normals = new Vector3[runtime.VertexCount];
            Parallel.For(0, runtime.VertexCount, vertexIndex =>
            {
                if (counts[vertexIndex] > 0)
                    normals[vertexIndex] = SafeNormalize(sums[vertexIndex] / (float)counts[vertexIndex], new Vector3(0f, 0f, 1f));
                else
                    normals[vertexIndex] = new Vector3(0f, 0f, 1f);
            });

            return normals;
        }

        /// <summary>
        /// Falls back when the magnitude is at most 1e-12, NaN or infinite, so a zero-length cross
        /// product never turns into a NaN normal.
        /// </summary>
        private static Vector3 SafeNormalize(Vector3 value, Vector3 fallback)
        {
            float mag = Vector3.Magnitude(value);
            if (mag <= 1e-12f || float.IsNaN(mag) || float.IsInfinity(mag))
                return fallback;
            return value / mag;
        }

        /// <summary>
        /// A null array is ignored; otherwise every slot is set in parallel.
        /// </summary>
        private static void Fill(int[] data, int value)
        {
            if (data == null)
                return;
            Parallel.For(0, data.Length, i => data[i] = value);
        }

        private static void Fill(byte[] data, byte value)
        {
            if (data == null)
                return;
            Parallel.For(0, data.Length, i => data[i] = value);
        }
    }
}
