/*
 * FaceAdjacencyRuntime keeps triangle faces, vertices and frontier edges as parallel arrays, with
 * counts, capacities and write pointers. BuildDensePreview and ToRhinoMesh walk faces from zero up
 * to the smaller of FaceCount and FaceWritePtr, skipping faces whose tombstone bit is set.
 * BuildDensePreview writes an unindexed, flat-shaded float buffer. ToRhinoMesh writes an indexed
 * Rhino mesh and fills a timing report. DeepClone copies every array so that a copy can be changed
 * independently, and the remaining classes are plain result holders with internal setters.
 */
using System;
using System.Diagnostics;
using System.Linq;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Mutable off-UI kernel table for a reset-shaped FaceAdjacency island mesh.
    /// </summary>
    public sealed class FaceAdjacencyRuntime
    {
        /// <summary>
        /// Bit value 4 in FaceFlags marks a removed face. Every face walk tests it with a bitwise
        /// AND, so other bits set on the same face do not affect whether it is skipped.
        /// </summary>
        private const int TombstoneFlag = 4;

        public int FaceCount { get; internal set; }

        public int VertexCount { get; internal set; }

        public int FrontierEdgeCount { get; internal set; }

        public int FaceCapacity { get; internal set; }

        public int VertexCapacity { get; internal set; }

        public int FrontierCapacity { get; internal set; }

        /// <summary>
        /// Face walks stop at Math.Min(FaceCount, FaceWritePtr), clamped to zero, so slots at or
        /// beyond either bound are never read. Vertex export uses the same rule with VertexCount
        /// and VertexWritePtr.
        /// </summary>
        public int FaceWritePtr { get; internal set; }

        public int VertexWritePtr { get; internal set; }

        public int FrontierWritePtr { get; internal set; }

        public int InteriorWatermark { get; internal set; }

        /// <summary>
        /// FaceVertexA, FaceVertexB and FaceVertexC hold each triangle's three corner indices into
        /// VertexPositions. ToRhinoMesh passes them to AddFace unchanged, so they must be valid
        /// indices among the exported vertices.
        /// </summary>
        public int[] FaceVertexA { get; internal set; }

        public int[] FaceVertexB { get; internal set; }

        public int[] FaceVertexC { get; internal set; }

        /// <summary>
        /// The adjacency, generation, activity, seed and frontier arrays are carried through
        /// DeepClone but are not read by the preview or export paths.
        /// </summary>
        public int[] AdjFace0 { get; internal set; }

        public int[] AdjFace1 { get; internal set; }

        public int[] AdjFace2 { get; internal set; }

        public byte[] AdjacentEdgeSlotsPacked { get; internal set; }

        public ushort[] FaceFlags { get; internal set; }

        public byte[] FaceGeneration { get; internal set; }

        public float[] FaceActivity { get; internal set; }

        /// <summary>
        /// FaceNormals may be null or shorter than the face range; BuildDensePreview then uses +Z
        /// for the faces not covered.
        /// </summary>
        public Vector3[] FaceNormals { get; internal set; }

        public Vector3[] VertexPositions { get; internal set; }

        /// <summary>
        /// ToRhinoMesh copies these only when the array holds at least one normal per exported
        /// vertex; otherwise Rhino computes the normals.
        /// </summary>
        public Vector3[] VertexNormals { get; internal set; }

        public Vector3[] VertexFrontierNormals { get; internal set; }

        public float[] VertexActivity { get; internal set; }

        public ushort[] VertexFlags { get; internal set; }

        public int[] VertexSeedFace { get; internal set; }

        public byte[] VertexSeedCorner { get; internal set; }

        public int[] FrontierFaceIndices { get; internal set; }

        public byte[] FrontierEdgeSlots { get; internal set; }

        public Vector3[] FrontierGrowthDirections { get; internal set; }

        /// <summary>
        /// This is derived only from the counter, not from the contents of the frontier arrays.
        /// </summary>
        public bool HasBoundary => FrontierEdgeCount > 0;

        /// <summary>
        /// Deep-clones the runtime so a copy can be mutated without touching
        /// this instance.
        /// </summary>
        public FaceAdjacencyRuntime DeepClone()
        {
            // Scalars are copied by value, and each non-null array is replaced by its own Clone,
            // so element writes to one instance's arrays do not reach the other. Null arrays stay
            // null through the ?. operator.
            return new FaceAdjacencyRuntime
            {
                FaceCount = FaceCount,
                VertexCount = VertexCount,
                FrontierEdgeCount = FrontierEdgeCount,
                FaceCapacity = FaceCapacity,
                VertexCapacity = VertexCapacity,
                FrontierCapacity = FrontierCapacity,
                FaceWritePtr = FaceWritePtr,
                VertexWritePtr = VertexWritePtr,
                FrontierWritePtr = FrontierWritePtr,
                InteriorWatermark = InteriorWatermark,

                FaceVertexA = (int[])FaceVertexA?.Clone(),
                FaceVertexB = (int[])FaceVertexB?.Clone(),
                FaceVertexC = (int[])FaceVertexC?.Clone(),
                AdjFace0 = (int[])AdjFace0?.Clone(),
                AdjFace1 = (int[])AdjFace1?.Clone(),
                AdjFace2 = (int[])AdjFace2?.Clone(),
                AdjacentEdgeSlotsPacked = (byte[])AdjacentEdgeSlotsPacked?.Clone(),
                FaceFlags = (ushort[])FaceFlags?.Clone(),
                FaceGeneration = (byte[])FaceGeneration?.Clone(),
                FaceActivity = (float[])FaceActivity?.Clone(),
                FaceNormals = (Vector3[])FaceNormals?.Clone(),

                VertexPositions = (Vector3[])VertexPositions?.Clone(),
                VertexNormals = (Vector3[])VertexNormals?.Clone(),
                VertexFrontierNormals = (Vector3[])VertexFrontierNormals?.Clone(),
                VertexActivity = (float[])VertexActivity?.Clone(),
                VertexFlags = (ushort[])VertexFlags?.Clone(),
                VertexSeedFace = (int[])VertexSeedFace?.Clone(),
                VertexSeedCorner = (byte[])VertexSeedCorner?.Clone(),

                FrontierFaceIndices = (int[])FrontierFaceIndices?.Clone(),
                FrontierEdgeSlots = (byte[])FrontierEdgeSlots?.Clone(),
                FrontierGrowthDirections = (Vector3[])FrontierGrowthDirections?.Clone()
            };
        }

        /// <summary>
        /// The buffers are sized at nine floats per face in range, tombstoned faces included, but
        /// only live faces are written. With four faces and one tombstoned, each array has 36
        /// floats, VertexCount is 9, TriangleCount is 3, and the last nine floats stay zero.
        /// </summary>
        public FaceAdjacencyDensePreview BuildDensePreview()
        {
            // Taking the smaller bound and clamping to zero keeps a negative or stale count from
            // producing a negative array size or reading past written slots.
            int faceCount = Math.Max(0, Math.Min(FaceCount, FaceWritePtr));
            var positions = new float[faceCount * 9];
            var normals = new float[faceCount * 9];
            int previewVertex = 0;

            for (int faceIndex = 0; faceIndex < faceCount; faceIndex++)
            {
                if ((FaceFlags[faceIndex] & TombstoneFlag) != 0)
                {
                    continue;
                }

                // Each of the triangle's three vertices receives this same face normal, which
                // gives flat shading with no shared vertices.
                Vector3 faceNormal = FaceNormals != null && faceIndex < FaceNormals.Length
                    ? FaceNormals[faceIndex]
                    : new Vector3(0f, 0f, 1f);

                WritePreviewVertex(positions, normals, ref previewVertex, VertexPositions[FaceVertexA[faceIndex]], faceNormal);
                WritePreviewVertex(positions, normals, ref previewVertex, VertexPositions[FaceVertexB[faceIndex]], faceNormal);
                WritePreviewVertex(positions, normals, ref previewVertex, VertexPositions[FaceVertexC[faceIndex]], faceNormal);
            }

            return new FaceAdjacencyDensePreview
            {
                Positions = positions,
                Normals = normals,
                VertexCount = previewVertex,
                TriangleCount = previewVertex / 3
            };
        }

        /// <summary>
        /// This overload builds the same mesh and discards the timing report.
        /// </summary>
        public Mesh ToRhinoMesh()
        {
            FaceAdjacencyRhinoMeshBuildReport _;
            return ToRhinoMesh(out _);
        }

        /// <summary>
        /// Vertices are copied in index order, so face corner indices carry over unchanged.
        /// Tombstoned faces are dropped, and vertices they alone used remain until Compact. Each
        /// stage is timed separately into the report, in whole milliseconds.
        /// </summary>
        public Mesh ToRhinoMesh(out FaceAdjacencyRhinoMeshBuildReport buildReport)
        {
            var totalStopwatch = Stopwatch.StartNew();
            buildReport = new FaceAdjacencyRhinoMeshBuildReport();

            var mesh = new Mesh();
            int liveVertexCount = Math.Max(0, Math.Min(VertexCount, VertexWritePtr));
            var countStopwatch = Stopwatch.StartNew();
            // Live faces are counted in a separate pass before filling, so that the face list
            // capacity can be set exactly.
            int liveFaceCount = CountLiveFaces();
            countStopwatch.Stop();
            buildReport.LiveVertexCount = liveVertexCount;
            buildReport.LiveFaceCount = liveFaceCount;
            buildReport.CountLiveFacesMs = countStopwatch.ElapsedMilliseconds;

            // Single-precision vertices match the float source data.
            mesh.Vertices.UseDoublePrecisionVertices = false;
            mesh.Vertices.Capacity = liveVertexCount;
            buildReport.VertexCapacityPreSized = true;
            mesh.Faces.Capacity = liveFaceCount;
            buildReport.FaceCapacityPreSized = true;

            var vertexFillStopwatch = Stopwatch.StartNew();
            for (int vertexIndex = 0; vertexIndex < liveVertexCount; vertexIndex++)
            {
                mesh.Vertices.Add(VertexPositions[vertexIndex].ToPoint3f());
            }
            vertexFillStopwatch.Stop();
            buildReport.VertexFillMs = vertexFillStopwatch.ElapsedMilliseconds;

            var faceFillStopwatch = Stopwatch.StartNew();
            int faceCount = Math.Max(0, Math.Min(FaceCount, FaceWritePtr));
            for (int faceIndex = 0; faceIndex < faceCount; faceIndex++)
            {
                if ((FaceFlags[faceIndex] & TombstoneFlag) != 0)
                {
                    continue;
                }

                mesh.Faces.AddFace(FaceVertexA[faceIndex], FaceVertexB[faceIndex], FaceVertexC[faceIndex]);
            }
            faceFillStopwatch.Stop();
            buildReport.FaceFillMs = faceFillStopwatch.ElapsedMilliseconds;

            var normalFillStopwatch = Stopwatch.StartNew();
            // A shorter or null normal array falls back to ComputeNormals rather than adding
            // normals for only some vertices.
            if (VertexNormals != null && VertexNormals.Length >= liveVertexCount)
            {
                mesh.Normals.Capacity = liveVertexCount;
                buildReport.NormalCapacityPreSized = true;
                for (int vertexIndex = 0; vertexIndex < liveVertexCount; vertexIndex++)
                {
                    Vector3 normal = VertexNormals[vertexIndex];
                    mesh.Normals.Add(normal.X, normal.Y, normal.Z);
                }
            }
            else
            {
                mesh.Normals.ComputeNormals();
            }
            normalFillStopwatch.Stop();
            buildReport.NormalFillMs = normalFillStopwatch.ElapsedMilliseconds;

            var compactStopwatch = Stopwatch.StartNew();
            // Rhino's Compact removes vertices that no face uses, so the final vertex count can be
            // lower than the LiveVertexCount recorded above.
            mesh.Compact();
            compactStopwatch.Stop();
            buildReport.CompactMs = compactStopwatch.ElapsedMilliseconds;

            totalStopwatch.Stop();
            buildReport.TotalMs = totalStopwatch.ElapsedMilliseconds;

            return mesh;
        }

        /// <summary>
        /// This uses the same bound and tombstone test as the face fill loop, so the count equals
        /// the number of AddFace calls made there.
        /// </summary>
        private int CountLiveFaces()
        {
            int faceCount = Math.Max(0, Math.Min(FaceCount, FaceWritePtr));
            int liveFaces = 0;
            for (int faceIndex = 0; faceIndex < faceCount; faceIndex++)
            {
                if ((FaceFlags[faceIndex] & TombstoneFlag) == 0)
                {
                    liveFaces++;
                }
            }

            return liveFaces;
        }

        /// <summary>
        /// This writes one xyz triple at offset previewVertex * 3 into both parallel arrays, then
        /// advances the shared counter. For example, previewVertex 2 writes indices 6 to 8 and
        /// leaves the counter at 3.
        /// </summary>
        private static void WritePreviewVertex(
            float[] positions,
            float[] normals,
            ref int previewVertex,
            Vector3 position,
            Vector3 normal)
        {
            int offset = previewVertex * 3;
            positions[offset] = position.X;
            positions[offset + 1] = position.Y;
            positions[offset + 2] = position.Z;
            normals[offset] = normal.X;
            normals[offset + 1] = normal.Y;
            normals[offset + 2] = normal.Z;
            previewVertex = previewVertex + 1;
        }
    }

    /// <summary>
    /// Positions and Normals are parallel flat xyz arrays. VertexCount counts only the vertices
    /// actually written, so the arrays can be longer than VertexCount * 3.
    /// </summary>
    public sealed class FaceAdjacencyDensePreview
    {
        public float[] Positions { get; internal set; }

        public float[] Normals { get; internal set; }

        public int VertexCount { get; internal set; }

        public int TriangleCount { get; internal set; }
    }

    /// <summary>
    /// ToRhinoMesh fills these fields: live counts, per-stage timings from
    /// Stopwatch.ElapsedMilliseconds, and flags showing which collection capacities were set before
    /// filling.
    /// </summary>
    public sealed class FaceAdjacencyRhinoMeshBuildReport
    {
        public int LiveVertexCount { get; internal set; }

        public int LiveFaceCount { get; internal set; }

        public long CountLiveFacesMs { get; internal set; }

        public long VertexFillMs { get; internal set; }

        public long FaceFillMs { get; internal set; }

        public long NormalFillMs { get; internal set; }

        public long CompactMs { get; internal set; }

        public long TotalMs { get; internal set; }

        public bool VertexCapacityPreSized { get; internal set; }

        public bool FaceCapacityPreSized { get; internal set; }

        public bool NormalCapacityPreSized { get; internal set; }
    }

    /// <summary>
    /// This plain holder collects counts, parity flags and stage timings. Its setters are internal.
    /// </summary>
    public sealed class FaceAdjacencyRuntimeFoundationReport
    {
        public bool Success { get; internal set; }

        public int FaceCount { get; internal set; }

        public int VertexCount { get; internal set; }

        public int FrontierEdgeCount { get; internal set; }

        public int FaceWritePtr { get; internal set; }

        public int VertexWritePtr { get; internal set; }

        public int FrontierWritePtr { get; internal set; }

        public int InteriorWatermark { get; internal set; }

        public int PreviewVertexCount { get; internal set; }

        public int PreviewTriangleCount { get; internal set; }

        public int ExpectedPreviewVertexCount { get; internal set; }

        public int ExpectedPreviewTriangleCount { get; internal set; }

        public bool PreviewCountParity { get; internal set; }

        public bool PreviewMaterialized { get; internal set; }

        public int ExportVertexCount { get; internal set; }

        public int ExportFaceCount { get; internal set; }

        public bool ExportCountParity { get; internal set; }

        public int ExportLiveVertexCount { get; internal set; }

        public int ExportLiveFaceCount { get; internal set; }

        public long ExportCountLiveFacesMs { get; internal set; }

        public long ExportVertexFillMs { get; internal set; }

        public long ExportFaceFillMs { get; internal set; }

        public long ExportNormalFillMs { get; internal set; }

        public long ExportCompactMs { get; internal set; }

        public bool SeedCoverageParity { get; internal set; }

        public long PreviewBuildMs { get; internal set; }

        public long ExportBuildMs { get; internal set; }

        public long ReportBuildMs { get; internal set; }

        public long TotalVerifyMs { get; internal set; }

        public string DominantStage { get; internal set; }

        public long DominantStageMs { get; internal set; }

        public bool PreviewBuiltInParallel { get; internal set; }
    }

    /// <summary>
    /// This plain holder collects per-stage timings in milliseconds, plus a string naming where
    /// vertex normals came from. Its setters are internal.
    /// </summary>
    public sealed class FaceAdjacencyRuntimeCreateReport
    {
        public long SeedInitMs { get; internal set; }

        public long VertexCopyMs { get; internal set; }

        public long FaceCopyMs { get; internal set; }

        public long SeedAssignMs { get; internal set; }

        public long FaceNormalsMs { get; internal set; }

        public long VertexNormalsMs { get; internal set; }

        public long FrontierCopyMs { get; internal set; }

        public long TotalMs { get; internal set; }

        public string VertexNormalsSource { get; internal set; }
    }
}
