/*
 * Checks whether a FaceAdjacencyRuntime's outputs agree with a Rhino reference mesh, which serves
 * only as a comparison. PrepareAndVerify takes or builds a dense preview and an exported Rhino
 * mesh. It then compares counts from the runtime's live faces and vertex flags against the
 * preview, the export and the reference mesh's naked-edge points, and compares the two meshes'
 * bounding boxes. The stages are timed with Stopwatch and the slowest one is named in the report.
 * The two shorter overloads forward to the full one with no precomputed boundary count and preview
 * materialization turned on.
 */
using System;
using System.Diagnostics;
using Rhino.Collections;
using Rhino.Geometry;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Staged-ownership probe/report for the FaceAdjacency runtime.
    ///
    /// This uses the reference mesh only as a comparison artifact
    /// (for topology/boundary/export verification).
    /// </summary>
    public sealed class FaceAdjacencyStaticOwnershipReport
    {
        public bool Success { get; internal set; }

        public bool PreviewMaterialized { get; internal set; }

        public int PreviewVertexCount { get; internal set; }

        public int PreviewTriangleCount { get; internal set; }

        public int ExpectedPreviewVertexCount { get; internal set; }

        public int ExpectedPreviewTriangleCount { get; internal set; }

        public bool PreviewCountParity { get; internal set; }

        public int ExportVertexCount { get; internal set; }

        public int ExportFaceCount { get; internal set; }

        public bool ExportCountParity { get; internal set; }

        public bool BoundaryParity { get; internal set; }

        /// <summary>
        /// Naked-point count scanned from the reference mesh, or the caller's precomputed value.
        /// </summary>
        public int BoundaryReference { get; internal set; }

        /// <summary>
        /// Number of runtime vertices whose BoundaryTouching flag is set.
        /// </summary>
        public int BoundaryExport { get; internal set; }

        /// <summary>
        /// Largest absolute difference among the six matching min and max coordinates of the two
        /// bounding boxes.
        /// </summary>
        public double BoundingBoxMaxDelta { get; internal set; }

        public bool BoundingBoxParity { get; internal set; }

        public bool ExportValid { get; internal set; }

        /// <summary>
        /// Reported only; it does not feed ReadyForStaticOwnership.
        /// </summary>
        public bool ExportNormalsPresent { get; internal set; }
        public string ReferenceBoundarySource { get; internal set; }
        public string ExportBoundarySource { get; internal set; }
        /// <summary>
        /// Zero when a precomputed reference count was supplied.
        /// </summary>
        public long ReferenceBoundaryCountMs { get; internal set; }
        public long ExportBoundaryCountMs { get; internal set; }
        public long BoundingBoxMs { get; internal set; }
        public long TotalVerifyMs { get; internal set; }
        /// <summary>
        /// One of ReferenceBoundary, ExportBoundary or BoundingBox; building the preview and export
        /// are not candidates.
        /// </summary>
        public string DominantStage { get; internal set; }
        public long DominantStageMs { get; internal set; }
        public bool ReadyForStaticOwnership { get; internal set; }
    }

    public static class FaceAdjacencyStaticOwnership
    {
        public static FaceAdjacencyStaticOwnershipReport PrepareAndVerify(
            FaceAdjacencyRuntime runtime,
            Mesh referenceMesh,
            out FaceAdjacencyDensePreview preview,
            out Mesh exportMesh)
        {
            return PrepareAndVerify(runtime, referenceMesh, null, null, null, out preview, out exportMesh, true);
        }

        public static FaceAdjacencyStaticOwnershipReport PrepareAndVerify(
            FaceAdjacencyRuntime runtime,
            Mesh referenceMesh,
            FaceAdjacencyDensePreview prebuiltPreview,
            Mesh prebuiltExportMesh,
            out FaceAdjacencyDensePreview preview,
            out Mesh exportMesh)
        {
            return PrepareAndVerify(runtime, referenceMesh, null, prebuiltPreview, prebuiltExportMesh, out preview, out exportMesh, true);
        }

        /// <summary>
        /// Prebuilt preview and export meshes are used when supplied. When materializePreview is
        /// false, no preview is built and prebuiltPreview, possibly null, is passed straight
        /// through. A negative precomputedReferenceBoundaryCount is ignored and the reference mesh
        /// is scanned instead.
        /// </summary>
        public static FaceAdjacencyStaticOwnershipReport PrepareAndVerify(
            FaceAdjacencyRuntime runtime,
            Mesh referenceMesh,
            int? precomputedReferenceBoundaryCount,
            FaceAdjacencyDensePreview prebuiltPreview,
            Mesh prebuiltExportMesh,
            out FaceAdjacencyDensePreview preview,
            out Mesh exportMesh,
            bool materializePreview)
        {
            if (runtime == null) throw new ArgumentNullException(nameof(runtime));
            if (referenceMesh == null) throw new ArgumentNullException(nameof(referenceMesh));

            Stopwatch totalSw = Stopwatch.StartNew();
            preview = materializePreview ? (prebuiltPreview ?? runtime.BuildDensePreview()) : prebuiltPreview;
            exportMesh = prebuiltExportMesh ?? runtime.ToRhinoMesh();
            bool previewMaterialized = preview != null;

            // Counts are clamped to both the allocated size and the write pointer, and never fall
            // below zero.
            int faceCount = Math.Max(0, Math.Min(runtime.FaceCount, runtime.FaceWritePtr));
            int vertexCount = Math.Max(0, Math.Min(runtime.VertexCount, runtime.VertexWritePtr));
            int liveFaces = CountLiveFaces(runtime, faceCount);

            // The dense preview is expected to give each live face three vertices of its own: 100
            // live faces expect 300 preview vertices and 100 triangles.
            int expectedPreviewVertices = liveFaces * 3;
            int expectedPreviewTriangles = liveFaces;

            long referenceBoundaryCountMs = 0L;
            string referenceBoundarySource = "VerificationBuild";
            int boundaryReference;
            if (precomputedReferenceBoundaryCount.HasValue && precomputedReferenceBoundaryCount.Value >= 0)
            {
                boundaryReference = precomputedReferenceBoundaryCount.Value;
            }
            else
            {
                Stopwatch referenceBoundarySw = Stopwatch.StartNew();
                // This scan is the step a precomputed count lets the caller skip; its time becomes
                // ReferenceBoundaryCountMs.
                boundaryReference = CountNakedVertices(referenceMesh);
                referenceBoundarySw.Stop();
                referenceBoundaryCountMs = referenceBoundarySw.ElapsedMilliseconds;
                referenceBoundarySource = "ReferenceMesh.NakedScan";
            }

            Stopwatch exportBoundarySw = Stopwatch.StartNew();
            int boundaryExport = CountBoundaryVertices(runtime, vertexCount);
            exportBoundarySw.Stop();

            Stopwatch boundingBoxSw = Stopwatch.StartNew();
            // Both boxes come from GetBoundingBox(false), Rhino's non-accurate mode, and the
            // largest coordinate gap must be within 0.0001 for parity.
            double bboxDelta = ComputeBoundingBoxMaxDelta(
                referenceMesh.GetBoundingBox(false),
                exportMesh.GetBoundingBox(false));
            boundingBoxSw.Stop();

            bool boundingBoxParity = bboxDelta <= 0.0001;
            bool exportNormalsPresent = exportMesh?.Normals != null && exportMesh.Normals.Count == exportMesh.Vertices.Count;
            bool exportValid = exportMesh != null && exportMesh.IsValid;
            // When no preview exists, parity holds only if materialization was not asked for.
            bool previewCountParity = previewMaterialized
                ? (preview.VertexCount == expectedPreviewVertices && preview.TriangleCount == expectedPreviewTriangles)
                : !materializePreview;
            // The export must keep every clamped runtime vertex but only the live faces, so dead
            // faces must be absent from it.
            bool exportCountParity = exportMesh != null &&
                                     exportMesh.Vertices.Count == vertexCount &&
                                     exportMesh.Faces.Count == liveFaces;
            bool boundaryParity = boundaryReference == boundaryExport;

            // The total stopwatch started before the preview and export were built, so
            // TotalVerifyMs includes their construction, unlike the per-stage timings.
            Stopwatch verifySw = totalSw;
            verifySw.Stop();

            // ReferenceBoundary is the starting candidate. ConsiderStage replaces it only on a
            // strictly larger time, so ties keep the earlier stage, and with a precomputed count
            // (0 ms) any nonzero later stage wins.
            string dominantStage = "ReferenceBoundary";
            long dominantStageMs = referenceBoundaryCountMs;
            ConsiderStage(exportBoundarySw.ElapsedMilliseconds, "ExportBoundary", ref dominantStage, ref dominantStageMs);
            ConsiderStage(boundingBoxSw.ElapsedMilliseconds, "BoundingBox", ref dominantStage, ref dominantStageMs);

            return new FaceAdjacencyStaticOwnershipReport
            {
                Success = true,
                PreviewMaterialized = previewMaterialized,
                PreviewVertexCount = preview != null ? preview.VertexCount : 0,
                PreviewTriangleCount = preview != null ? preview.TriangleCount : 0,
                ExpectedPreviewVertexCount = expectedPreviewVertices,
                ExpectedPreviewTriangleCount = expectedPreviewTriangles,
                PreviewCountParity = previewCountParity,
                ExportVertexCount = exportMesh != null ? exportMesh.Vertices.Count : 0,
                ExportFaceCount = exportMesh != null ? exportMesh.Faces.Count : 0,
                ExportCountParity = exportCountParity,
                BoundaryParity = boundaryParity,
                BoundaryReference = boundaryReference,
                BoundaryExport = boundaryExport,
                BoundingBoxMaxDelta = bboxDelta,
                BoundingBoxParity = boundingBoxParity,
                ExportValid = exportValid,
                ExportNormalsPresent = exportNormalsPresent,
                ReferenceBoundarySource = referenceBoundarySource,
                ExportBoundarySource = "RuntimeVertexFlags",
                ReferenceBoundaryCountMs = referenceBoundaryCountMs,
                ExportBoundaryCountMs = exportBoundarySw.ElapsedMilliseconds,
                BoundingBoxMs = boundingBoxSw.ElapsedMilliseconds,
                TotalVerifyMs = verifySw.ElapsedMilliseconds,
                DominantStage = dominantStage,
                DominantStageMs = dominantStageMs,
                ReadyForStaticOwnership =
                    previewCountParity &&
                    exportCountParity &&
                    boundaryParity &&
                    boundingBoxParity &&
                    exportValid
            };
        }

        /// <summary>
        /// Counts faces below the already clamped faceCount that lack the Dead flag.
        /// </summary>
        private static int CountLiveFaces(FaceAdjacencyRuntime runtime, int faceCount)
        {
            int live = 0;
            for (int fi = 0; fi < faceCount; fi++)
            {
                if ((runtime.FaceFlags[fi] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0)
                    continue;

                live++;
            }
            return live;
        }

        /// <summary>
        /// Counts the true entries of Rhino's GetNakedEdgePointStatus. A null result or any
        /// exception gives 0, which clears BoundaryParity whenever the runtime reports boundary
        /// vertices.
        /// </summary>
        private static int CountNakedVertices(Mesh mesh)
        {
            if (mesh == null) return 0;

            try
            {
                bool[] naked = mesh.GetNakedEdgePointStatus();
                if (naked == null) return 0;

                int count = 0;
                for (int i = 0; i < naked.Length; i++)
                    if (naked[i]) count++;

                return count;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Counts BoundaryTouching vertices up to the smaller of vertexCount and the flag array
        /// length.
        /// </summary>
        private static int CountBoundaryVertices(FaceAdjacencyRuntime runtime, int vertexCount)
        {
            if (runtime == null || runtime.VertexFlags == null || vertexCount <= 0)
                return 0;

            int count = Math.Max(0, Math.Min(vertexCount, runtime.VertexFlags.Length));
            int boundary = 0;

            for (int vi = 0; vi < count; vi++)
            {
                if ((runtime.VertexFlags[vi] & (ushort)FaceAdjacencyVertexFlags.BoundaryTouching) != 0)
                    boundary++;
            }

            return boundary;
        }

        /// <summary>
        /// Boxes (0,0,0)-(1,1,1) and (0,0,0.00002)-(1,1,1.0003) give 0.0003, the largest of the six
        /// per-coordinate gaps.
        /// </summary>
        private static double ComputeBoundingBoxMaxDelta(BoundingBox a, BoundingBox b)
        {
            double dMinX = Math.Abs(a.Min.X - b.Min.X);
            double dMinY = Math.Abs(a.Min.Y - b.Min.Y);
            double dMinZ = Math.Abs(a.Min.Z - b.Min.Z);
            double dMaxX = Math.Abs(a.Max.X - b.Max.X);
            double dMaxY = Math.Abs(a.Max.Y - b.Max.Y);
            double dMaxZ = Math.Abs(a.Max.Z - b.Max.Z);

            return Math.Max(Math.Max(Math.Max(dMinX, dMinY), Math.Max(dMinZ, dMaxX)), Math.Max(dMaxY, dMaxZ));
        }

        private static void ConsiderStage(long candidateMs, string candidateStage, ref string dominantStage, ref long dominantStageMs)
        {
            if (candidateMs > dominantStageMs)
            {
                dominantStage = candidateStage;
                dominantStageMs = candidateMs;
            }
        }
    }
}
