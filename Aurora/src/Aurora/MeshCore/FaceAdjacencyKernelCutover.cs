/*
 * Turns face-adjacency runtime data into a per-vertex neighbor table shaped like the legacy
 * PainterlyMesh connected-vertex cache, then uploads that table onto a runtime mesh.
 * PrepareVertexOneRingCache either adopts a caller-supplied table or rebuilds neighbors from live
 * FAM faces. It then compares neighbor counts and boundary flags with the legacy topology and
 * returns a report with a fallback decision. ActivateVertexOneRingCache reads
 * PreparedVertexTopology from that report, so prep must run first. It writes the topology through
 * the accelerator only when activation is allowed and every input it needs is present.
 */
using System;
using System.Collections.Generic;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;
using PainterlyMesh = Aurora.PainterlyTypes.PainterlyMesh;

namespace Aurora.MeshCore
{
    public static class FaceAdjacencyKernelCutover
    {
        /// <summary>
        /// Mismatches never throw here; they are recorded in the report. Only null runtimes or a
        /// missing legacy neighbor matrix or count array throw. The prebuilt arrays are used only
        /// when both are given and each has at least vertexCount rows; otherwise neighbors are
        /// derived from FAM faces.
        /// </summary>
        public static FaceAdjacencyKernelPrepReport PrepareVertexOneRingCache(
            FaceAdjacencyRuntime famRuntime,
            PainterlyMesh legacyRuntime,
            int[,] prebuiltConnectedVertices = null,
            int[] prebuiltConnectedVertexCounts = null)
        {
            if (famRuntime == null)
                throw new ArgumentNullException("famRuntime");
            if (legacyRuntime == null)
                throw new ArgumentNullException("legacyRuntime");
            var vertexTopology = legacyRuntime.Vertices?.hostVertexTopology;
            // Both the legacy neighbor matrix and its per-vertex counts are required, because each
            // vertex's legacy count is compared and the matrix width sets the capacity.
            if (vertexTopology?.ConnectedVertices == null || legacyRuntime.Vertices.hostVertexTopology.Count == null)
                throw new ArgumentException("Legacy connected-vertex topology is unavailable.", "legacyRuntime");

            var hostConnected = legacyRuntime.Vertices.hostVertexTopology.ConnectedVertices;
            var hostCounts = legacyRuntime.Vertices.hostVertexTopology.Count;
            // A null boundary array is allowed; every vertex then reads as non-boundary on the
            // legacy side.
            var legacyBoundaryFlags = legacyRuntime.Vertices.hostNakedVertices;
            // The number of rows processed is capped by the FAM vertex write pointer and by both
            // legacy arrays. For example, write pointer 120, 100 matrix rows and 110 counts give
            // 100; a negative write pointer becomes 0.
            int vertexCount = Math.Min(
                Math.Max(0, famRuntime.VertexWritePtr),
                Math.Min(hostConnected.GetLength(0), hostCounts.Length));
            // The legacy matrix width is the most neighbors any vertex may hold in the prepared
            // table.
            int legacyCapacity = hostConnected.GetLength(1);

            bool usePrebuilt = prebuiltConnectedVertices != null
                && prebuiltConnectedVertexCounts != null
                && prebuiltConnectedVertices.GetLength(0) >= vertexCount
                && prebuiltConnectedVertexCounts.Length >= vertexCount;

            // Success starts true and is set false only by the empty-input return below, so in the
            // full paths fallback is driven by the overflow and parity checks.
            var report = new FaceAdjacencyKernelPrepReport
            {
                Success = true,
                Source = "FAMRuntime",
                PrepMode = usePrebuilt ? "PrebuiltFromSimBuilder" : "DirectPerVertex",
                VertexCount = vertexCount,
                LegacyCapacity = legacyCapacity,
                ConnectedRows = vertexCount,
                ConnectedCols = legacyCapacity
            };

            // With no rows or zero width there is nothing to compare, so the report returns with
            // no prepared topology and default metrics.
            if (vertexCount <= 0 || legacyCapacity <= 0)
            {
                report.FallbackRequired = true;
                report.Success = false;
                report.RecommendedFallbackReason = "FAM one-ring kernel prep could not run because vertex storage or legacy one-ring capacity was unavailable.";
                report.Messages.Add("Skipped kernel prep because no vertices or no legacy one-ring capacity were available.");
                return report;
            }

            // The caller's table is taken as is: its entries are neither re-derived nor checked,
            // and only its counts feed the metrics below.
            if (usePrebuilt)
            {
                // Use the pre-built topology: just compute metrics
                var preBuiltCounts = prebuiltConnectedVertexCounts;
                bool boundaryParity = true;
                bool countParity = true;
                int countParityMatches = 0;
                int overflowVerts = 0;
                int maxFamNeighborCount = 0;
                int maxNeighborCountDelta = 0;
                int preparedNeighborEntries = 0;

                for (int vertexIndex = 0; vertexIndex < vertexCount; vertexIndex++)
                {
                    int neighborCount = preBuiltCounts[vertexIndex];
                    preparedNeighborEntries += neighborCount;
                    maxFamNeighborCount = Math.Max(maxFamNeighborCount, neighborCount);
                    // A vertex with more neighbors than the legacy width could not fit in a legacy
                    // row; one such vertex is enough to withhold the prepared topology.
                    if (neighborCount > legacyCapacity)
                        overflowVerts++;

                    // The legacy count is clamped into 0..capacity before comparing. A stored
                    // count of 12 with width 10 compares as 10, and a vertex past the legacy
                    // counts compares as 0.
                    int legacyCount = vertexIndex < hostCounts.Length
                        ? Math.Min(Math.Max(0, hostCounts[vertexIndex]), legacyCapacity)
                        : 0;
                    if (neighborCount == legacyCount)
                    {
                        countParityMatches++;
                    }
                    else
                    {
                        countParity = false;
                        // Only mismatching vertices feed the largest absolute count difference.
                        int delta = Math.Abs(neighborCount - legacyCount);
                        if (delta > maxNeighborCountDelta)
                            maxNeighborCountDelta = delta;
                    }

                    // A legacy naked flag of 0 marks a boundary vertex here, and FAM marks one
                    // with the BoundaryTouching bit. A vertex beyond either array reads as
                    // non-boundary on that side.
                    bool legacyBoundary = legacyBoundaryFlags != null && vertexIndex < legacyBoundaryFlags.Length && legacyBoundaryFlags[vertexIndex] == 0;
                    bool famBoundary = vertexIndex < famRuntime.VertexFlags.Length && (famRuntime.VertexFlags[vertexIndex] & (ushort)FaceAdjacencyVertexFlags.BoundaryTouching) != 0;
                    if (legacyBoundary != famBoundary)
                        boundaryParity = false;
                }

                report.MaxFamNeighborCount = maxFamNeighborCount;
                report.OverflowVerts = overflowVerts;
                report.BoundaryParity = boundaryParity;
                report.CountParity = countParity;
                report.CountParityMatches = countParityMatches;
                report.MaxNeighborCountDelta = maxNeighborCountDelta;
                report.PreparedNeighborEntries = preparedNeighborEntries;

                if (overflowVerts == 0)
                {
                    // The prepared topology holds references to the caller's arrays rather than
                    // copies, and prevVertexCount records the processed row count.
                    report.PreparedVertexTopology = new VertexTopology
                    {
                        ConnectedVertices = prebuiltConnectedVertices,
                        Count = preBuiltCounts,
                        prevVertexCount = vertexCount
                    };
                }
                else
                {
                    report.Messages.Add(
                        "FAM one-ring prep (prebuilt) exceeded legacy connected-vertex capacity on " +
                        overflowVerts + " vertices.");
                }

                if (!boundaryParity)
                    report.Messages.Add("Boundary parity mismatch detected while preparing the FAM one-ring cache (prebuilt path).");
                if (!countParity)
                    report.Messages.Add("Neighbor-count parity mismatch detected while preparing the FAM one-ring cache (prebuilt path).");

                // Any overflow, boundary mismatch, count mismatch or absent connected-vertex array
                // forces fallback, and one mismatched vertex is enough.
                report.FallbackRequired =
                    !report.Success ||
                    overflowVerts > 0 ||
                    !boundaryParity ||
                    !countParity ||
                    report.PreparedVertexTopology.ConnectedVertices == null;
                // The reason is derived from the finished report, so it follows
                // BuildFallbackReason's priority and is an empty string when nothing failed.
                report.RecommendedFallbackReason = BuildFallbackReason(report);
                // Makes sure a fallback carries at least one message, using the reason text when
                // no earlier message was added.
                if (report.FallbackRequired && report.Messages.Count == 0)
                    report.Messages.Add(report.RecommendedFallbackReason ?? "FAM one-ring prep (prebuilt) requested a guarded fallback.");

                return report;
            }

            // The direct path rebuilds each vertex's neighbors from live FAM faces; a vertex
            // touched by no face gets a null list and counts 0.
            var neighborLists = BuildVertexNeighborLists(famRuntime, vertexCount);
            var preparedCounts = new int[vertexCount];
            bool boundaryParityDirect = true;
            bool countParityDirect = true;
            int countParityMatchesDirect = 0;
            int overflowVertsDirect = 0;
            int maxFamNeighborCountDirect = 0;
            int maxNeighborCountDeltaDirect = 0;
            int preparedNeighborEntriesDirect = 0;

            // Mirrors the prebuilt loop, so both modes report the same metrics for the same
            // counts.
            for (int vertexIndex = 0; vertexIndex < vertexCount; vertexIndex++)
            {
                int neighborCount = neighborLists[vertexIndex]?.Count ?? 0;
                preparedCounts[vertexIndex] = neighborCount;
                preparedNeighborEntriesDirect += neighborCount;
                maxFamNeighborCountDirect = Math.Max(maxFamNeighborCountDirect, neighborCount);
                if (neighborCount > legacyCapacity)
                    overflowVertsDirect++;

                int legacyCount = vertexIndex >= 0 && vertexIndex < hostCounts.Length
                    ? Math.Min(Math.Max(0, hostCounts[vertexIndex]), legacyCapacity)
                    : 0;
                if (neighborCount == legacyCount)
                {
                    countParityMatchesDirect++;
                }
                else
                {
                    countParityDirect = false;
                    int delta = Math.Abs(neighborCount - legacyCount);
                    if (delta > maxNeighborCountDeltaDirect)
                        maxNeighborCountDeltaDirect = delta;
                }

                bool legacyBoundary2 = legacyBoundaryFlags != null && vertexIndex >= 0 && vertexIndex < legacyBoundaryFlags.Length && legacyBoundaryFlags[vertexIndex] == 0;
                bool famBoundary2 = vertexIndex >= 0 && vertexIndex < famRuntime.VertexFlags.Length && (famRuntime.VertexFlags[vertexIndex] & (ushort)FaceAdjacencyVertexFlags.BoundaryTouching) != 0;
                if (legacyBoundary2 != famBoundary2)
                    boundaryParityDirect = false;
            }

            report.MaxFamNeighborCount = maxFamNeighborCountDirect;
            report.OverflowVerts = overflowVertsDirect;
            report.BoundaryParity = boundaryParityDirect;
            report.CountParity = countParityDirect;
            report.CountParityMatches = countParityMatchesDirect;
            report.MaxNeighborCountDelta = maxNeighborCountDeltaDirect;
            report.PreparedNeighborEntries = preparedNeighborEntriesDirect;

            // The dense table is built only when every vertex fits in the legacy width.
            if (overflowVertsDirect == 0)
            {
                // The table is exactly vertexCount rows by the legacy width, matching the legacy
                // cache shape.
                var prepared = new int[vertexCount, legacyCapacity];
                // Unused slots hold -1, so entries past a row's count cannot be mistaken for
                // vertex 0.
                Fill(prepared, -1);

                for (int vertexIndex = 0; vertexIndex < vertexCount; vertexIndex++)
                {
                    var neighbors = neighborLists[vertexIndex];
                    if (neighbors == null)
                        continue;

                    // The overflow check guarantees neighbors.Count <= legacyCapacity, so writes
                    // stay inside the row. Neighbor order is the order of first appearance while
                    // scanning faces.
                    for (int neighborIndex = 0; neighborIndex < neighbors.Count; neighborIndex++)
                        prepared[vertexIndex, neighborIndex] = neighbors[neighborIndex];
                }

                report.PreparedVertexTopology = new VertexTopology
                {
                    ConnectedVertices = prepared,
                    Count = preparedCounts,
                    prevVertexCount = vertexCount
                };
            }
            else
            {
                report.Messages.Add(
                    "FAM one-ring prep exceeded legacy connected-vertex capacity on " +
                    overflowVertsDirect + " vertices.");
            }

            if (!boundaryParityDirect)
                report.Messages.Add("Boundary parity mismatch detected while preparing the FAM one-ring cache.");
            if (!countParityDirect)
                report.Messages.Add("Neighbor-count parity mismatch detected while preparing the FAM one-ring cache.");

            report.FallbackRequired =
                !report.Success ||
                overflowVertsDirect > 0 ||
                !boundaryParityDirect ||
                !countParityDirect ||
                report.PreparedVertexTopology.ConnectedVertices == null;
            report.RecommendedFallbackReason = BuildFallbackReason(report);
            if (report.FallbackRequired && report.Messages.Count == 0)
                report.Messages.Add(report.RecommendedFallbackReason ?? "FAM one-ring prep requested a guarded fallback.");

            return report;
        }

        /// <summary>
        /// The report defaults to LegacyFallback, and activation happens only after every guard
        /// passes. The guards run in order: allowed, mesh storage, accelerator, then prepared
        /// arrays, and the first failure supplies FallbackReason. The prep report's
        /// FallbackRequired is not read here.
        /// </summary>
        public static FaceAdjacencyKernelCutoverReport ActivateVertexOneRingCache(
            PainterlyMesh runtimeMesh,
            FaceAdjacencyKernelPrepReport prepReport,
            Accelerator accelerator,
            bool allowActivation,
            string kernels,
            string fallbackReason)
        {
            var report = new FaceAdjacencyKernelCutoverReport
            {
                Activated = false,
                Source = "LegacyFallback",
                Kernels = kernels ?? string.Empty,
                FallbackReason = fallbackReason ?? string.Empty,
                ConnectedRows = prepReport?.ConnectedRows ?? 0,
                ConnectedCols = prepReport?.ConnectedCols ?? 0
            };

            if (!allowActivation)
            {
                // A blank reason adds no message, so a disallowed activation can return with an
                // empty message list.
                if (!string.IsNullOrWhiteSpace(fallbackReason))
                    report.Messages.Add(fallbackReason);
                return report;
            }

            if (runtimeMesh?.Vertices == null)
            {
                report.FallbackReason = "Runtime PainterlyMesh vertex storage was unavailable for kernel cutover.";
                report.Messages.Add(report.FallbackReason);
                return report;
            }

            if (accelerator == null)
            {
                report.FallbackReason = "Accelerator was unavailable for kernel cutover.";
                report.Messages.Add(report.FallbackReason);
                return report;
            }

            if (prepReport == null ||
                prepReport.PreparedVertexTopology.ConnectedVertices == null ||
                prepReport.PreparedVertexTopology.Count == null)
            {
                report.FallbackReason = "Prepared FAM one-ring topology was unavailable for kernel cutover.";
                report.Messages.Add(report.FallbackReason);
                return report;
            }

            // Hands the prepared arrays and the accelerator to the runtime mesh's vertex storage;
            // the report is marked activated only after this call returns.
            runtimeMesh.Vertices.UpdateVertexTopologyData(prepReport.PreparedVertexTopology, accelerator);
            report.Activated = true;
            report.Source = prepReport.Source ?? "FAMRuntime";
            report.FallbackReason = string.Empty;
            // Dimensions are re-read from the uploaded matrix, which on the prebuilt path can
            // differ from the prep report's vertex count and legacy width.
            report.ConnectedRows = prepReport.PreparedVertexTopology.ConnectedVertices.GetLength(0);
            report.ConnectedCols = prepReport.PreparedVertexTopology.ConnectedVertices.GetLength(1);
            return report;
        }

        /// <summary>
        /// The face range is bounded by both the write pointer and FaceCount; write pointer 80 and
        /// count 75 give 75. Faces flagged Dead are skipped, and each remaining triangle
        /// contributes its three edges in both directions.
        /// </summary>
        private static List<int>[] BuildVertexNeighborLists(FaceAdjacencyRuntime runtime, int vertexCount)
        {
            int faceCount = Math.Max(0, Math.Min(runtime.FaceWritePtr, runtime.FaceCount));
            var neighbors = new List<int>[vertexCount];

            for (int faceIndex = 0; faceIndex < faceCount; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0)
                    continue;

                int vA = runtime.FaceVertexA[faceIndex];
                int vB = runtime.FaceVertexB[faceIndex];
                int vC = runtime.FaceVertexC[faceIndex];

                AddNeighborPair(neighbors, vA, vB, vertexCount);
                AddNeighborPair(neighbors, vB, vC, vertexCount);
                AddNeighborPair(neighbors, vC, vA, vertexCount);
            }

            return neighbors;
        }

        private static void AddNeighborPair(List<int>[] neighbors, int a, int b, int vertexCount)
        {
            // Drops an edge with an endpoint outside 0..vertexCount-1 or one joining a vertex to
            // itself, so indices from the FAM arrays never index past the list array.
            if (a < 0 || b < 0 || a >= vertexCount || b >= vertexCount || a == b)
                return;

            // Recording both directions keeps the neighbor relation symmetric.
            AddNeighbor(neighbors, a, b);
            AddNeighbor(neighbors, b, a);
        }

        private static void AddNeighbor(List<int>[] neighbors, int source, int target)
        {
            // Lists are created lazily, with room for 6 entries before growing.
            var sourceNeighbors = neighbors[source];
            if (sourceNeighbors == null)
            {
                sourceNeighbors = new List<int>(6);
                neighbors[source] = sourceNeighbors;
            }

            // An edge shared by two faces is seen twice, and this check keeps each neighbor once;
            // the linear search covers only one vertex's neighbors.
            if (!sourceNeighbors.Contains(target))
                sourceNeighbors.Add(target);
        }

        /// <summary>
        /// Returns the first failure in a fixed priority: missing report, unsuccessful prep,
        /// overflow, boundary mismatch, count mismatch, then missing cache. An empty string means
        /// none applies.
        /// </summary>
        private static string BuildFallbackReason(FaceAdjacencyKernelPrepReport report)
        {
            if (report == null)
                return "FAM one-ring kernel prep requested a guarded fallback.";
            if (!report.Success)
                return "FAM one-ring kernel prep did not complete successfully.";
            if (report.OverflowVerts > 0)
                return "FAM one-ring prep exceeds legacy kernel one-ring capacity on " + report.OverflowVerts + " vertices.";
            if (!report.BoundaryParity)
                return "FAM one-ring prep detected a boundary parity mismatch.";
            if (!report.CountParity)
                return "FAM one-ring prep detected a neighbor-count parity mismatch.";
            if (report.PreparedVertexTopology.ConnectedVertices == null)
                return "FAM one-ring prep did not produce a connected-vertex cache.";
            return string.Empty;
        }

        /// <summary>
        /// Writes the value into every cell, row by row.
        /// </summary>
        private static void Fill(int[,] matrix, int value)
        {
            int rows = matrix.GetLength(0);
            int cols = matrix.GetLength(1);
            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                    matrix[row, col] = value;
            }
        }
    }
}
