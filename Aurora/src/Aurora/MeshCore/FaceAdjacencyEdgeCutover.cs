/*
 * Builds three things from either raw FaceAdjacency runtime arrays or a Rhino Mesh: an
 * adjacent-face lookup, an edge table (two faces and two vertices per edge row), and a sharp-edge
 * line preview. Each stage is timed, and the result is a report comparing the built counts with
 * the counts the caller expects. The runtime path builds the edge table itself in two parallel
 * passes over faces. The mesh path hands that work to EdgeTopology and then counts boundary rows
 * separately. ApplyRuntimeParity is meant to run on a prepared report once live counts are known,
 * and it can only clear readiness, never grant it.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Aurora.Utilities;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Stateless; every result leaves through out parameters and the returned report, so concurrent
    /// calls on different runtimes share nothing here.
    /// </summary>
    public static class FaceAdjacencyEdgeCutover
    {
        /// <summary>
        /// The live face count is clamped by GetLiveFaceCount, and all runtime arrays are read only
        /// up to that count. The build stages run whether or not meshValid holds. meshValid only
        /// feeds the report flags.
        /// </summary>
        public static FaceAdjacencyEdgeCutoverReport PrepareFromRuntime(
            FaceAdjacencyRuntime runtime,
            double sharpEdgeToleranceRadians,
            int expectedFaceCount,
            int expectedEdgeCount,
            out AdjacentFaceTopology adjacentFaces,
            out int[,] topoFaces,
            out int[,] topoVerts,
            out Line[] sharpEdges,
            string source = "FAMRuntime",
            string readyReason = "Constructed reset-time edge topology, adjacent faces, and sharp-edge preview directly from FaceAdjacency runtime data.")
        {
            if (runtime == null)
                throw new ArgumentNullException(nameof(runtime));

            adjacentFaces = default;
            topoFaces = null;
            topoVerts = null;
            sharpEdges = null;

            int liveFaceCount = GetLiveFaceCount(runtime);
            // Clamped the same way as faces, for example VertexCount 500 with VertexWritePtr 420
            // gives 420. It is used only to check that VertexPositions is long enough.
            int vertexCount = Math.Max(0, Math.Min(runtime.VertexCount, runtime.VertexWritePtr));
            // A length check only: every per-face array must cover the live faces and positions
            // must cover the live vertices. Index values inside the arrays are not checked here.
            bool meshValid =
                runtime.FaceVertexA != null && runtime.FaceVertexA.Length >= liveFaceCount &&
                runtime.FaceVertexB != null && runtime.FaceVertexB.Length >= liveFaceCount &&
                runtime.FaceVertexC != null && runtime.FaceVertexC.Length >= liveFaceCount &&
                runtime.AdjFace0 != null && runtime.AdjFace0.Length >= liveFaceCount &&
                runtime.AdjFace1 != null && runtime.AdjFace1.Length >= liveFaceCount &&
                runtime.AdjFace2 != null && runtime.AdjFace2.Length >= liveFaceCount &&
                runtime.FaceNormals != null && runtime.FaceNormals.Length >= liveFaceCount &&
                runtime.VertexPositions != null && runtime.VertexPositions.Length >= vertexCount;

            var totalStopwatch = Stopwatch.StartNew();

            var adjacentStopwatch = Stopwatch.StartNew();
            // Wraps the runtime's three adjacency arrays, limited to the live face count, rather
            // than recomputing adjacency.
            adjacentFaces = new AdjacentFaceTopology(
                runtime.AdjFace0,
                runtime.AdjFace1,
                runtime.AdjFace2,
                liveFaceCount);
            adjacentStopwatch.Stop();

            var topologyStopwatch = Stopwatch.StartNew();
            // The boundary slot count comes out of the build itself, so this path needs no later
            // scan of the edge rows.
            BuildTopologyFromRuntime(runtime, liveFaceCount, out topoFaces, out topoVerts, out int boundaryEdgeSlots);
            topologyStopwatch.Stop();

            var sharpEdgeStopwatch = Stopwatch.StartNew();
            sharpEdges = Display.CalculateSharpEdges(
                runtime.VertexPositions,
                runtime.FaceNormals,
                topoFaces,
                topoVerts,
                sharpEdgeToleranceRadians);
            sharpEdgeStopwatch.Stop();

            totalStopwatch.Stop();

            // Each row of topoFaces is one edge, so its row count is the edge count. Sharp-line
            // parity expects one line slot per edge row.
            int topoFaceCount = topoFaces != null ? topoFaces.GetLength(0) : 0;
            int sharpLineSlots = sharpEdges != null ? sharpEdges.Length : 0;
            bool faceCountParity = liveFaceCount == expectedFaceCount;
            bool edgeCountParity = topoFaceCount == expectedEdgeCount;
            bool sharpLineParity = sharpLineSlots == topoFaceCount;

            long adjacentBuildMs = adjacentStopwatch.ElapsedMilliseconds;
            long edgeTopologyBuildMs = topologyStopwatch.ElapsedMilliseconds;
            long sharpEdgePreviewMs = sharpEdgeStopwatch.ElapsedMilliseconds;
            // The first stage starts as dominant, and a later stage replaces it only when strictly
            // slower. Timings 5, 5, 7 ms give SharpEdges at 7; timings 5, 5, 5 keep AdjacentFaces.
            string dominantStage = "AdjacentFaces";
            long dominantStageMs = adjacentBuildMs;
            ConsiderStage(edgeTopologyBuildMs, "EdgeTopology", ref dominantStage, ref dominantStageMs);
            ConsiderStage(sharpEdgePreviewMs, "SharpEdges", ref dominantStage, ref dominantStageMs);

            return new FaceAdjacencyEdgeCutoverReport
            {
                Success = true,
                Source = string.IsNullOrWhiteSpace(source) ? "FAMRuntime" : source,
                MeshValid = meshValid,
                FaceCount = liveFaceCount,
                ExpectedFaceCount = expectedFaceCount,
                FaceCountParity = faceCountParity,
                RuntimeFaceCount = 0,
                RuntimeFaceCountParity = false,
                EdgeCount = topoFaceCount,
                ExpectedEdgeCount = expectedEdgeCount,
                EdgeCountParity = edgeCountParity,
                RuntimeEdgeCount = 0,
                RuntimeEdgeCountParity = false,
                BoundaryEdgeSlots = boundaryEdgeSlots,
                SharpLineSlots = sharpLineSlots,
                SharpLineCountParity = sharpLineParity,
                AdjacentFaceBuildMs = adjacentBuildMs,
                EdgeTopologyBuildMs = edgeTopologyBuildMs,
                SharpEdgePreviewMs = sharpEdgePreviewMs,
                TotalBuildMs = totalStopwatch.ElapsedMilliseconds,
                DominantStage = dominantStage,
                DominantStageMs = dominantStageMs,
                ReadyForReadOnlyCutover = meshValid && faceCountParity && edgeCountParity && sharpLineParity,
                Reason = string.IsNullOrWhiteSpace(readyReason)
                    ? "Constructed reset-time edge topology, adjacent faces, and sharp-edge preview directly from FaceAdjacency runtime data."
                    : readyReason
            };
        }

        /// <summary>
        /// The mesh-based counterpart of PrepareFromRuntime. Here validity is Rhino's Mesh.IsValid,
        /// and face count is mesh.Faces.Count. Prebuilt adjacency arrays skip rebuilding adjacency
        /// from the mesh.
        /// </summary>
        public static FaceAdjacencyEdgeCutoverReport PrepareFromMesh(
            Mesh mesh,
            double sharpEdgeToleranceRadians,
            int expectedFaceCount,
            int expectedEdgeCount,
            out AdjacentFaceTopology adjacentFaces,
            out int[,] topoFaces,
            out int[,] topoVerts,
            out Line[] sharpEdges,
            string source = "FAMExportMesh",
            string readyReason = "Constructed reset-time edge topology, adjacent faces, and sharp-edge preview from FaceAdjacency export mesh.",
            int[] prebuiltAdjFace0 = null,
            int[] prebuiltAdjFace1 = null,
            int[] prebuiltAdjFace2 = null)
        {
            if (mesh == null)
                throw new ArgumentNullException(nameof(mesh));

            adjacentFaces = default;
            topoFaces = null;
            topoVerts = null;
            sharpEdges = null;

            var totalStopwatch = Stopwatch.StartNew();

            var adjacentStopwatch = Stopwatch.StartNew();
            // All three prebuilt arrays are needed; if any one is null, adjacency is rebuilt from
            // the mesh instead.
            if (prebuiltAdjFace0 != null && prebuiltAdjFace1 != null && prebuiltAdjFace2 != null)
            {
                int faceCountForAdj = mesh.Faces?.Count ?? 0;
                adjacentFaces = new AdjacentFaceTopology(
                    prebuiltAdjFace0,
                    prebuiltAdjFace1,
                    prebuiltAdjFace2,
                    faceCountForAdj);
            }
            else
            {
                adjacentFaces = new AdjacentFaceTopology(mesh);
            }
            adjacentStopwatch.Stop();

            var topologyStopwatch = Stopwatch.StartNew();
            // topoFaces and topoVerts are null going in, and ConstructEdgeTopology fills them by
            // ref.
            EdgeTopology.ConstructEdgeTopology(ref topoFaces, ref topoVerts, mesh);
            topologyStopwatch.Stop();

            var sharpEdgeStopwatch = Stopwatch.StartNew();
            sharpEdges = Display.CalculateSharpEdges(mesh, topoFaces, topoVerts, sharpEdgeToleranceRadians);
            sharpEdgeStopwatch.Stop();

            totalStopwatch.Stop();

            int faceCount = mesh.Faces?.Count ?? 0;
            int topoFaceCount = topoFaces != null ? topoFaces.GetLength(0) : 0;
            int sharpLineSlots = sharpEdges != null ? sharpEdges.Length : 0;
            // This path gets no boundary count from its builder, so it scans rows for a negative
            // face index afterwards.
            int boundaryEdgeSlots = CountBoundaryEdgeSlots(topoFaces);
            bool meshValid = mesh.IsValid;
            bool faceCountParity = faceCount == expectedFaceCount;
            bool edgeCountParity = topoFaceCount == expectedEdgeCount;
            bool sharpLineParity = sharpLineSlots == topoFaceCount;

            long adjacentBuildMs = adjacentStopwatch.ElapsedMilliseconds;
            long edgeTopologyBuildMs = topologyStopwatch.ElapsedMilliseconds;
            long sharpEdgePreviewMs = sharpEdgeStopwatch.ElapsedMilliseconds;
            string dominantStage = "AdjacentFaces";
            long dominantStageMs = adjacentBuildMs;
            ConsiderStage(edgeTopologyBuildMs, "EdgeTopology", ref dominantStage, ref dominantStageMs);
            ConsiderStage(sharpEdgePreviewMs, "SharpEdges", ref dominantStage, ref dominantStageMs);

            return new FaceAdjacencyEdgeCutoverReport
            {
                Success = true,
                Source = string.IsNullOrWhiteSpace(source) ? "FAMExportMesh" : source,
                MeshValid = meshValid,
                FaceCount = faceCount,
                ExpectedFaceCount = expectedFaceCount,
                FaceCountParity = faceCountParity,
                RuntimeFaceCount = 0,
                RuntimeFaceCountParity = false,
                EdgeCount = topoFaceCount,
                ExpectedEdgeCount = expectedEdgeCount,
                EdgeCountParity = edgeCountParity,
                RuntimeEdgeCount = 0,
                RuntimeEdgeCountParity = false,
                BoundaryEdgeSlots = boundaryEdgeSlots,
                SharpLineSlots = sharpLineSlots,
                SharpLineCountParity = sharpLineParity,
                AdjacentFaceBuildMs = adjacentBuildMs,
                EdgeTopologyBuildMs = edgeTopologyBuildMs,
                SharpEdgePreviewMs = sharpEdgePreviewMs,
                TotalBuildMs = totalStopwatch.ElapsedMilliseconds,
                DominantStage = dominantStage,
                DominantStageMs = dominantStageMs,
                ReadyForReadOnlyCutover = meshValid && faceCountParity && edgeCountParity && sharpLineParity,
                Reason = string.IsNullOrWhiteSpace(readyReason)
                    ? "Constructed reset-time edge topology, adjacent faces, and sharp-edge preview from mesh data."
                    : readyReason
            };
        }

        /// <summary>
        /// Mutates the given report and returns the same instance; a null report returns null. Live
        /// counts are compared with the report's own FaceCount and EdgeCount. Any mismatch clears
        /// readiness and overwrites Reason, while matches leave both untouched. A report that was
        /// not ready stays not ready.
        /// </summary>
        public static FaceAdjacencyEdgeCutoverReport ApplyRuntimeParity(
            FaceAdjacencyEdgeCutoverReport report,
            int runtimeFaceCount,
            int runtimeEdgeCount,
            string runtimeMismatchReason = null)
        {
            if (report == null)
                return null;

            report.RuntimeFaceCount = runtimeFaceCount;
            report.RuntimeFaceCountParity = runtimeFaceCount == report.FaceCount;
            report.RuntimeEdgeCount = runtimeEdgeCount;
            report.RuntimeEdgeCountParity = runtimeEdgeCount == report.EdgeCount;

            if (!report.RuntimeFaceCountParity || !report.RuntimeEdgeCountParity)
            {
                report.ReadyForReadOnlyCutover = false;
                report.Reason = string.IsNullOrWhiteSpace(runtimeMismatchReason)
                    ? "Constructed reset-time edge topology from mesh data, but the live PainterlyMesh face/edge counts did not match the prepared read-only helper data."
                    : runtimeMismatchReason;
            }

            return report;
        }

        /// <summary>
        /// Each undirected edge is emitted once. An interior edge belongs to the lower-indexed face
        /// of its pair, and a boundary edge (negative neighbour) belongs to its only face. Pass one
        /// counts owned edges per face, and a prefix sum turns the counts into block offsets. Pass
        /// two writes each face's edges into its block. Each face index is handled by one iteration
        /// that walks slots in order, so the output order is deterministic.
        /// </summary>
        private static void BuildTopologyFromRuntime(
            FaceAdjacencyRuntime runtime,
            int liveFaceCount,
            out int[,] topoFaces,
            out int[,] topoVerts,
            out int boundaryEdgeSlots)
        {
            if (runtime == null)
                throw new ArgumentNullException(nameof(runtime));

            // A zero or negative live count yields empty 0-by-2 tables with no boundary slots.
            if (liveFaceCount <= 0)
            {
                topoFaces = new int[0, 2];
                topoVerts = new int[0, 2];
                boundaryEdgeSlots = 0;
                return;
            }

            int[] faceOwnedEdgeCounts = new int[liveFaceCount];
            int boundaryCountAtomic = 0;

            Parallel.For(0, liveFaceCount, faceIndex =>
            {
                for (int slot = 0; slot < 3; slot++)
                {
                    int adjacentFace = GetAdjacentFace(runtime, faceIndex, slot);
                    if (!OwnsUniqueEdge(faceIndex, adjacentFace, liveFaceCount))
                        continue;

                    // Each face's counter is touched only by its own iteration. The boundary
                    // counter is shared across threads and needs the atomic increment.
                    Interlocked.Increment(ref faceOwnedEdgeCounts[faceIndex]);
                    if (adjacentFace < 0)
                        Interlocked.Increment(ref boundaryCountAtomic);
                }
            });

            // offsets[f] is where face f's edges start. For example, owned counts [2, 0, 1] give
            // offsets [0, 2, 2, 3], so there are 3 edge rows in total.
            int[] faceOwnedEdgeOffsets = new int[liveFaceCount + 1];
            for (int faceIndex = 0; faceIndex < liveFaceCount; faceIndex++)
                faceOwnedEdgeOffsets[faceIndex + 1] = faceOwnedEdgeOffsets[faceIndex] + faceOwnedEdgeCounts[faceIndex];

            int totalEdgeSlots = faceOwnedEdgeOffsets[liveFaceCount];
            // The counts are zeroed so the second pass can reuse them as per-face write cursors
            // within each block.
            Array.Clear(faceOwnedEdgeCounts, 0, liveFaceCount);

            int[,] localTopoFaces = new int[totalEdgeSlots, 2];
            int[,] localTopoVerts = new int[totalEdgeSlots, 2];
            boundaryEdgeSlots = boundaryCountAtomic;

            Parallel.For(0, liveFaceCount, faceIndex =>
            {
                for (int slot = 0; slot < 3; slot++)
                {
                    int adjacentFace = GetAdjacentFace(runtime, faceIndex, slot);
                    if (!OwnsUniqueEdge(faceIndex, adjacentFace, liveFaceCount))
                        continue;

                    int localSlot = Interlocked.Increment(ref faceOwnedEdgeCounts[faceIndex]) - 1;
                    int destinationIndex = faceOwnedEdgeOffsets[faceIndex] + localSlot;

                    // Adjacency slot k matches the face edge from vertex k to vertex k+1
                    // cyclically: slot 0 is A to B, slot 1 is B to C, and slot 2 is C to A.
                    localTopoVerts[destinationIndex, 0] = GetFaceVertex(runtime, faceIndex, slot);
                    localTopoVerts[destinationIndex, 1] = GetFaceVertex(runtime, faceIndex, NextSlot(slot));

                    if (adjacentFace >= 0)
                    {
                        localTopoFaces[destinationIndex, 0] = faceIndex;
                        localTopoFaces[destinationIndex, 1] = adjacentFace;
                    }
                    else
                    {
                        // Boundary rows store -1 for both faces, not the owning face.
                        // CountBoundaryEdgeSlots and the sharp-edge stage see them only as
                        // negative entries.
                        localTopoFaces[destinationIndex, 0] = -1;
                        localTopoFaces[destinationIndex, 1] = -1;
                    }
                }
            });

            topoFaces = localTopoFaces;
            topoVerts = localTopoVerts;
        }

        /// <summary>
        /// A null runtime gives 0. Otherwise the result is the smaller of FaceCount and
        /// FaceWritePtr, floored at 0, so FaceCount 100 with FaceWritePtr 80 gives 80.
        /// </summary>
        private static int GetLiveFaceCount(FaceAdjacencyRuntime runtime)
        {
            if (runtime == null)
                return 0;

            return Math.Max(0, Math.Min(runtime.FaceCount, runtime.FaceWritePtr));
        }

        /// <summary>
        /// Any slot other than 0 or 1 reads AdjFace2.
        /// </summary>
        private static int GetAdjacentFace(FaceAdjacencyRuntime runtime, int faceIndex, int slot)
        {
            switch (slot)
            {
                case 0: return runtime.AdjFace0[faceIndex];
                case 1: return runtime.AdjFace1[faceIndex];
                default: return runtime.AdjFace2[faceIndex];
            }
        }

        /// <summary>
        /// Uses the same slot mapping as GetAdjacentFace, with any slot other than 0 or 1 reading
        /// vertex C.
        /// </summary>
        private static int GetFaceVertex(FaceAdjacencyRuntime runtime, int faceIndex, int slot)
        {
            switch (slot)
            {
                case 0: return runtime.FaceVertexA[faceIndex];
                case 1: return runtime.FaceVertexB[faceIndex];
                default: return runtime.FaceVertexC[faceIndex];
            }
        }

        /// <summary>
        /// Steps cyclically 0 to 1, 1 to 2, and 2 back to 0, closing the triangle.
        /// </summary>
        private static int NextSlot(int slot)
        {
            if (slot != 2)
                return slot + 1;

            return 0;
        }

        /// <summary>
        /// Negative neighbours count as boundary and are always owned. A neighbour at or beyond the
        /// live count throws, and inside Parallel.For that surfaces as an AggregateException. A
        /// face listed as its own neighbour is never owned, so no row is emitted for it.
        /// </summary>
        private static bool OwnsUniqueEdge(int faceIndex, int adjacentFace, int liveFaceCount)
        {
            if (adjacentFace < 0)
                return true;
            if (adjacentFace >= liveFaceCount)
                throw new InvalidOperationException("FaceAdjacency runtime edge cutover encountered an out-of-range adjacent face index.");

            return faceIndex < adjacentFace;
        }

        /// <summary>
        /// A row counts as boundary when either face entry is negative; a null table counts as 0.
        /// </summary>
        private static int CountBoundaryEdgeSlots(int[,] topoFaces)
        {
            if (topoFaces == null)
                return 0;

            int count = topoFaces.GetLength(0);
            int boundaryCount = 0;
            for (int edge = 0; edge < count; edge++)
            {
                if (topoFaces[edge, 0] < 0 || topoFaces[edge, 1] < 0)
                    boundaryCount++;
            }

            return boundaryCount;
        }

        /// <summary>
        /// Replaces the current leader only on a strictly larger time, so ties keep the earlier
        /// stage.
        /// </summary>
        private static void ConsiderStage(long candidateMs, string candidateStage, ref string dominantStage, ref long dominantStageMs)
        {
            if (candidateMs <= dominantStageMs)
                return;

            dominantStage = candidateStage;
            dominantStageMs = candidateMs;
        }
    }
}
