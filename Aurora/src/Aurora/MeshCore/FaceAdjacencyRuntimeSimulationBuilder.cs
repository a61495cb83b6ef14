/*
 * Converts a face-adjacency runtime into the topology tables a PainterlyMesh is built from, then
 * builds that mesh on the given ILGPU accelerator. The runtime supplies triangle vertex arrays,
 * three per-face neighbour arrays and packed reciprocal edge slots. BuildRuntimeMesh runs its
 * stages in order: copy live vertices and faces, count each vertex's unique edges and incident
 * faces, pack fixed-width neighbour and incident-face tables plus a flat unique-edge list, derive
 * a border graph, start the border distance solve on a background task, build half-edges while it
 * runs, then wait and pass everything to PainterlyMesh.FromBuildData. An edge shared by two faces
 * is emitted once, by the lower-indexed face, and its neighbour must point back with reversed
 * winding; broken adjacency throws. Each stage is timed into a report that also names the slowest
 * stage.
 */
using Aurora.PainterlyTypes;
using Aurora.PainterlyTypes.PainterlyMeshTypes.Topology;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace Aurora.MeshCore
{
    /// <summary>
    /// The class has no fields, so all state lives in the arrays each call allocates.
    /// </summary>
    public static class FaceAdjacencyRuntimeSimulationBuilder
    {
        /// <summary>
        /// One entry per edge that passes ShouldCreateUniqueEdge: a boundary edge, or an interior
        /// edge seen from its lower-indexed face. BuildHalfEdges turns entry i into half-edges 2i
        /// and 2i+1, and BuildBorderGraph turns it into graph edge i.
        /// </summary>
        private struct UniqueRuntimeEdge
        {
            public int Face;
            /// <summary>
            /// Neighbour across the edge, or a negative value for a boundary edge.
            /// </summary>
            public int AdjFace;
            public int StartVertex;
            public int EndVertex;
            /// <summary>
            /// Start vertex of the neighbour's side of the edge. ValidateAdjacentEdgeReference
            /// requires it to equal EndVertex, and boundary edges store EndVertex as well, so it
            /// always matches EndVertex.
            /// </summary>
            public int TwinStartVertex;
            /// <summary>
            /// Edge slot k of a face runs from its vertex k to its vertex (k+1) mod 3.
            /// </summary>
            public byte FaceSlot;
            /// <summary>
            /// Slot of this edge inside AdjFace, or GPUFace.InvalidAdjacentEdgeSlot for a boundary
            /// edge.
            /// </summary>
            public byte AdjSlot;
        }

        /// <summary>
        /// Throws on a null runtime or accelerator, on an empty runtime and on any inconsistent
        /// topology. authorityMesh may be null, in which case WorkingMesh is null and the border
        /// solve gets BoundingBox.Unset. Exceptions thrown inside Parallel.For reach the caller
        /// wrapped in an AggregateException. Progress runs from 0.05 to 0.55 here, and the mesh
        /// build fills 0.55 to 1.0.
        /// </summary>
        public static FaceAdjacencyRuntimeSimulationBuildResult BuildRuntimeMesh(
            FaceAdjacencyRuntime runtime,
            Mesh authorityMesh,
            Accelerator accelerator,
            int mouseSampleDepth = 25,
            Action<float, string> progress = null)
        {
            if (runtime == null)
                throw new ArgumentNullException(nameof(runtime));
            if (accelerator == null)
                throw new ArgumentNullException(nameof(accelerator));

            var totalStopwatch = Stopwatch.StartNew();
            // Starts as a failed, non-owned report; Success and RuntimeOwnedByFAM become true only
            // once FromBuildData returns a mesh.
            var report = new FaceAdjacencyRuntimeSimulationBuildReport
            {
                Success = false,
                Source = "FAMRuntime",
                RuntimeOwnedByFAM = false,
                Reason = "Building the live PainterlyMesh runtime buffers directly from FaceAdjacency runtime data via direct face-adjacency extraction."
            };

            // Only slots written so far count as live: with VertexCount 1000 and VertexWritePtr
            // 800, the build uses 800 vertices. The clamp at zero keeps negative values out of the
            // array sizes.
            int vertexCount = Math.Max(0, Math.Min(runtime.VertexCount, runtime.VertexWritePtr));
            int faceCount = Math.Max(0, Math.Min(runtime.FaceCount, runtime.FaceWritePtr));
            if (vertexCount <= 0 || faceCount <= 0)
                throw new InvalidOperationException("FaceAdjacency runtime does not contain live vertices/faces for simulation runtime build.");

            progress?.Invoke(0.05f, "Preparing FAM-native simulation runtime buffers");

            var stageStopwatch = Stopwatch.StartNew();
            var vertices = new Vector3[vertexCount];
            var originalVertices = new Vector3[vertexCount];
            var nakedFlags = new int[vertexCount];
            var faces = new int[faceCount, 3];
            var adjacentFaces = new int[faceCount, 3];

            // Both arrays start from the first vertexCount runtime positions. They are separate
            // arrays, passed on as Vertices and OriginalVertices.
            Array.Copy(runtime.VertexPositions, vertices, vertexCount);
            Array.Copy(runtime.VertexPositions, originalVertices, vertexCount);
            // Cached so that vertices past the end of VertexFlags are treated as having no flags
            // instead of being indexed out of range.
            int vertexFlagsLength = runtime.VertexFlags.Length;

            Parallel.For(0, vertexCount, i =>
            {
                // A vertex gets 1 when the BoundaryTouching bit is absent, including every vertex
                // beyond VertexFlags, and 0 when the bit is set. The result becomes
                // NakedVertexFlags and feeds the border distance solve.
                bool hasFlag = (i < vertexFlagsLength) && ((runtime.VertexFlags[i] & (ushort)FaceAdjacencyVertexFlags.BoundaryTouching) != 0);
                nakedFlags[i] = !hasFlag ? 1 : 0;
            });

            Parallel.For(0, faceCount, faceIndex =>
            {
                // A dead face anywhere in the live range aborts the whole build. Faces are copied
                // index for index with no compaction, so there is no way to skip one.
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0)
                    throw new InvalidOperationException("FAM-native runtime build expects live reset-time faces only; encountered a dead face in the selected runtime.");

                faces[faceIndex, 0] = runtime.FaceVertexA[faceIndex];
                faces[faceIndex, 1] = runtime.FaceVertexB[faceIndex];
                faces[faceIndex, 2] = runtime.FaceVertexC[faceIndex];
                // The stored adjacency turns any negative neighbour into -1 and rejects
                // out-of-range or self references before any counting starts.
                adjacentFaces[faceIndex, 0] = NormalizeAdjacentFace(GetAdjacentFace(runtime, faceIndex, 0), faceIndex, faceCount, 0);
                adjacentFaces[faceIndex, 1] = NormalizeAdjacentFace(GetAdjacentFace(runtime, faceIndex, 1), faceIndex, faceCount, 1);
                adjacentFaces[faceIndex, 2] = NormalizeAdjacentFace(GetAdjacentFace(runtime, faceIndex, 2), faceIndex, faceCount, 2);
            });
            stageStopwatch.Stop();
            report.ExtractRuntimeArraysMs = stageStopwatch.ElapsedMilliseconds;

            progress?.Invoke(0.12f, "Counting FAM topology from face adjacency");
            stageStopwatch.Restart();

            // First pass: for each vertex, count the unique edges touching it (its neighbour
            // count) and the faces using it; for each face, count the unique edges it owns. These
            // counts size the packed tables and drive the prefix sum used by the second pass.
            var connectedVertexCounts = new int[vertexCount];
            var connectedFaceCounts = new int[vertexCount];
            int uniqueEdgeCount;
            int boundaryEdgeCount;
            var faceUniqueEdgeCounts = new int[faceCount];
            {
                int uniqueEdgeCountAtomic = 0;
                int boundaryEdgeCountAtomic = 0;

                // Faces run in parallel and may share vertices, so every shared counter is updated
                // through Interlocked.
                Parallel.For(0, faceCount, faceIndex =>
                {
                    int a = faces[faceIndex, 0];
                    int b = faces[faceIndex, 1];
                    int c = faces[faceIndex, 2];

                    ValidateVertexIndex(a, vertexCount, "vertex-face");
                    ValidateVertexIndex(b, vertexCount, "vertex-face");
                    ValidateVertexIndex(c, vertexCount, "vertex-face");

                    Interlocked.Increment(ref connectedFaceCounts[a]);
                    Interlocked.Increment(ref connectedFaceCounts[b]);
                    Interlocked.Increment(ref connectedFaceCounts[c]);

                    // Slot k runs from vertex k to vertex (k+1) mod 3, so a face a,b,c has edges
                    // a→b, b→c and c→a.
                    for (int edgeSlot = 0; edgeSlot < 3; edgeSlot++)
                    {
                        int start = GetFaceVertex(faces, faceIndex, edgeSlot);
                        int end = GetFaceVertex(faces, faceIndex, NextSlot(edgeSlot));
                        ValidateVertexIndex(start, vertexCount, "face edge start");
                        ValidateVertexIndex(end, vertexCount, "face edge end");

                        int adjacentFace = GetAdjacentFace(runtime, faceIndex, edgeSlot);
                        // An interior edge is counted only from the lower-indexed face of its
                        // pair. An edge shared by faces 3 and 7 therefore adds one neighbour to
                        // each endpoint, not two.
                        if (!ShouldCreateUniqueEdge(faceIndex, adjacentFace, faceCount))
                            continue;

                        Interlocked.Increment(ref connectedVertexCounts[start]);
                        Interlocked.Increment(ref connectedVertexCounts[end]);
                        Interlocked.Increment(ref uniqueEdgeCountAtomic);
                        Interlocked.Increment(ref faceUniqueEdgeCounts[faceIndex]);

                        // A boundary edge has no neighbour, so its only face always counts it.
                        if (adjacentFace < 0)
                            Interlocked.Increment(ref boundaryEdgeCountAtomic);
                    }
                });

                uniqueEdgeCount = uniqueEdgeCountAtomic;
                boundaryEdgeCount = boundaryEdgeCountAtomic;
            }
            // Each interior edge joins two faces and is counted once, so this is the number of
            // shared edges.
            int interiorEdgeCount = uniqueEdgeCount - boundaryEdgeCount;

            // Serial scan for the widest vertex rows, because the packed tables use one column
            // count for all vertices.
            int maxNeighborCount = 0;
            int maxIncidentFaceCount = 0;
            for (int vertexIndex = 0; vertexIndex < vertexCount; vertexIndex++)
            {
                int neighborCount = connectedVertexCounts[vertexIndex];
                int incidentFaceCount = connectedFaceCounts[vertexIndex];

                if (neighborCount > maxNeighborCount)
                    maxNeighborCount = neighborCount;
                if (incidentFaceCount > maxIncidentFaceCount)
                    maxIncidentFaceCount = incidentFaceCount;
            }

            // Rows are at least 16 wide. If the widest vertex has 9 neighbours the table still
            // gets 16 columns; if it has 20, the table gets 20.
            int connectedCols = Math.Max(16, maxNeighborCount);
            int connectedFaceCols = Math.Max(16, maxIncidentFaceCount);
            stageStopwatch.Stop();
            report.CountTopologyMs = stageStopwatch.ElapsedMilliseconds;

            // Exclusive prefix sum of per-face unique edge counts. Counts 2,1,3 give offsets
            // 0,2,3,6, so face 2 writes its edges into uniqueEdges[3..5] and the last entry equals
            // the total. This keeps uniqueEdges in face order however the threads are scheduled.
            int[] faceUniqueEdgeOffsets = new int[faceCount + 1];
            for (int faceIndex = 0; faceIndex < faceCount; faceIndex++)
            {
                faceUniqueEdgeOffsets[faceIndex + 1] = faceUniqueEdgeOffsets[faceIndex] + faceUniqueEdgeCounts[faceIndex];
            }
            // The counts are cleared so the same array can serve as each face's write cursor in
            // the second pass.
            Array.Clear(faceUniqueEdgeCounts, 0, faceCount);

            progress?.Invoke(0.20f, "Packing FAM vertex tables from face adjacency");
            stageStopwatch.Restart();

            // Empty cells hold -1; each row fills from column 0 up to its count.
            var connectedVertices = CreateFilled2D(vertexCount, connectedCols, -1);
            var connectedFaces = CreateFilled2D(vertexCount, connectedFaceCols, -1);

            var connectedVertexWrites = new int[vertexCount];
            var connectedFaceWrites = new int[vertexCount];
            var uniqueEdges = new UniqueRuntimeEdge[uniqueEdgeCount];

            // Second pass: repeats the first pass's walk and writes what it counted. The order of
            // entries within a neighbour or incident-face row follows thread scheduling and can
            // differ between runs; the order of uniqueEdges does not.
            Parallel.For(0, faceCount, faceIndex =>
            {
                int a = faces[faceIndex, 0];
                int b = faces[faceIndex, 1];
                int c = faces[faceIndex, 2];

                // Interlocked.Increment returns the new value, so subtracting one reserves a
                // distinct column for each thread.
                int fa = Interlocked.Increment(ref connectedFaceWrites[a]) - 1;
                // Columns are sized from the first pass's counts, so this check fires only when
                // the two passes disagree.
                if (fa < 0 || fa >= connectedFaces.GetLength(1))
                    throw new InvalidOperationException($"FAM-native runtime build exceeded packed incident-face capacity for vertex {a}.");
                connectedFaces[a, fa] = faceIndex;

                int fb = Interlocked.Increment(ref connectedFaceWrites[b]) - 1;
                if (fb < 0 || fb >= connectedFaces.GetLength(1))
                    throw new InvalidOperationException($"FAM-native runtime build exceeded packed incident-face capacity for vertex {b}.");
                connectedFaces[b, fb] = faceIndex;

                int fc = Interlocked.Increment(ref connectedFaceWrites[c]) - 1;
                if (fc < 0 || fc >= connectedFaces.GetLength(1))
                    throw new InvalidOperationException($"FAM-native runtime build exceeded packed incident-face capacity for vertex {c}.");
                connectedFaces[c, fc] = faceIndex;

                for (int edgeSlot = 0; edgeSlot < 3; edgeSlot++)
                {
                    int adjacentFace = GetAdjacentFace(runtime, faceIndex, edgeSlot);
                    // Must make the same decision as the first pass; otherwise the prefix-sum
                    // slots and row capacities no longer match.
                    if (!ShouldCreateUniqueEdge(faceIndex, adjacentFace, faceCount))
                        continue;

                    int start = GetFaceVertex(faces, faceIndex, edgeSlot);
                    int end = GetFaceVertex(faces, faceIndex, NextSlot(edgeSlot));

                    // Each unique edge adds each endpoint to the other's row, matching the two
                    // increments made in the first pass.
                    int vStart = Interlocked.Increment(ref connectedVertexWrites[start]) - 1;
                    if (vStart < 0 || vStart >= connectedVertices.GetLength(1))
                        throw new InvalidOperationException($"FAM-native runtime build exceeded packed vertex-neighbor capacity for vertex {start}.");
                    connectedVertices[start, vStart] = end;

                    int vEnd = Interlocked.Increment(ref connectedVertexWrites[end]) - 1;
                    if (vEnd < 0 || vEnd >= connectedVertices.GetLength(1))
                        throw new InvalidOperationException($"FAM-native runtime build exceeded packed vertex-neighbor capacity for vertex {end}.");
                    connectedVertices[end, vEnd] = start;

                    // Boundary edges keep the invalid slot and a twin start equal to their end
                    // vertex.
                    byte adjacentSlot = GPUFace.InvalidAdjacentEdgeSlot;
                    int twinStartVertex = end;
                    if (adjacentFace >= 0)
                    {
                        // Reads the neighbour's slot for this edge from the packed field, then
                        // checks that the neighbour points back and winds the shared edge the
                        // other way.
                        adjacentSlot = GetAdjacentEdgeSlot(runtime, faceIndex, edgeSlot);
                        ValidateAdjacentEdgeReference(runtime, faces, faceCount, faceIndex, edgeSlot, adjacentFace, adjacentSlot, start, end, out twinStartVertex);
                    }

                    // Only this face's iteration touches its cursor, so its edges land in slot
                    // order at offsets[face], offsets[face]+1 and onward.
                    int edgeCursor = Interlocked.Increment(ref faceUniqueEdgeCounts[faceIndex]) - 1;
                    int edgeIndex = faceUniqueEdgeOffsets[faceIndex] + edgeCursor;
                    uniqueEdges[edgeIndex] = new UniqueRuntimeEdge
                    {
                        Face = faceIndex,
                        AdjFace = adjacentFace,
                        StartVertex = start,
                        EndVertex = end,
                        TwinStartVertex = twinStartVertex,
                        FaceSlot = (byte)edgeSlot,
                        AdjSlot = adjacentSlot
                    };
                }
            });

            // Catches a unique-edge total that differs from the sum the prefix offsets were built
            // from.
            if (faceUniqueEdgeOffsets[faceCount] != uniqueEdgeCount)
                throw new InvalidOperationException($"FAM-native runtime build counted {uniqueEdgeCount} unique edges but prefix-sum total was {faceUniqueEdgeOffsets[faceCount]}.");

            stageStopwatch.Stop();
            report.BuildVertexTablesMs = stageStopwatch.ElapsedMilliseconds;
            progress?.Invoke(0.27f, "Preparing FAM border graph");
            stageStopwatch.Restart();
            float averageEdgeLengthEstimate;
            // Edge list and mean edge length for the border distance solve, built from the unique
            // edges.
            var borderGraphEdges = BuildBorderGraph(uniqueEdges, vertices, out averageEdgeLengthEstimate);
            stageStopwatch.Stop();
            report.BuildBorderGraphMs = stageStopwatch.ElapsedMilliseconds;
            report.BorderGraphEdgeCount = borderGraphEdges.Length;
            report.AverageEdgeLengthEstimate = averageEdgeLengthEstimate;
            // A null authority mesh gives BoundingBox.Unset.
            var authorityMeshBounds = authorityMesh != null ? authorityMesh.GetBoundingBox(true) : BoundingBox.Unset;
            progress?.Invoke(0.30f, "Launching FAM border distance field");
            // The border distance solve starts on the thread pool and runs while half-edges are
            // built. BuildHalfEdges reads only uniqueEdges and writes its own arrays, so it does
            // not touch the solve's inputs before the wait below.
            var borderDistanceTask = Task.Run(() => PainterlyMeshTopologyBuilder.CalculateDistanceToBorderAdaptive(
                vertices,
                connectedVertices,
                connectedVertexCounts,
                nakedFlags,
                borderGraphEdges,
                accelerator,
                averageEdgeLengthEstimate,
                authorityMeshBounds,
                null));
            progress?.Invoke(0.45f, "Building FAM-native half-edge pairs");
            stageStopwatch.Restart();
            // The half-edge count is twice the unique edge count, because every unique edge yields
            // a primary and a twin.
            var halfEdges = BuildHalfEdges(uniqueEdges, faceCount, out int halfEdgeCount);
            stageStopwatch.Stop();
            report.BuildHalfEdgesMs = stageStopwatch.ElapsedMilliseconds;
            progress?.Invoke(0.52f, "Synchronizing FAM border distance field");
            stageStopwatch.Restart();
            // Blocks until the solve finishes. GetResult rethrows the task's exception itself
            // rather than wrapping it.
            var borderRangeSolveResult = borderDistanceTask.GetAwaiter().GetResult();
            stageStopwatch.Stop();
            // A null solve result leaves a zero border range of vertexCount entries and reports
            // Unknown as the source.
            float[] borderRange = borderRangeSolveResult?.BorderRange ?? new float[vertexCount];
            var borderRangeReport = borderRangeSolveResult?.Report;
            // Without the solve's own report, the solve time falls back to the wait time.
            report.BorderDistanceMs = borderRangeReport != null ? borderRangeReport.TotalMs : stageStopwatch.ElapsedMilliseconds;
            report.BorderDistanceWaitMs = stageStopwatch.ElapsedMilliseconds;
            // Time the solve spent hidden behind half-edge building. A 120 ms solve with a 30 ms
            // wait gives 90 ms; a wait longer than the reported solve time clamps to 0.
            report.BorderDistanceOverlapMs = Math.Max(0L, report.BorderDistanceMs - report.BorderDistanceWaitMs);
            report.BorderDistanceSource = borderRangeReport != null ? borderRangeReport.Source : "Unknown";
            report.BorderDistanceGpuSweepCount = borderRangeReport != null ? borderRangeReport.GpuSweepCount : 0;
            report.BorderDistanceGpuAccepted = borderRangeReport != null && borderRangeReport.GpuAccepted;
            report.BorderDistanceCpuFallbackUsed = borderRangeReport != null && borderRangeReport.UsedCpuFallback;

            var data = new PainterlyMeshTopologyBuilder.BuildData
            {
                WorkingMesh = authorityMesh,
                Vertices = vertices,
                OriginalVertices = originalVertices,
                ConnectedVertices = connectedVertices,
                ConnectedVertexCounts = connectedVertexCounts,
                ConnectedFaces = connectedFaces,
                ConnectedFaceCounts = connectedFaceCounts,
                NakedVertexFlags = nakedFlags,
                BorderRange = borderRange,
                Faces = faces,
                AdjacentFaces = adjacentFaces,
                HalfEdges = halfEdges,
            };

            progress?.Invoke(0.55f, "Constructing PainterlyMesh from FAM runtime data");
            stageStopwatch.Restart();
            // The row width passed to the mesh is the wider of the two packed tables.
            var runtimeMesh = PainterlyMesh.FromBuildData(data, accelerator, Math.Max(connectedCols, connectedFaceCols), mouseSampleDepth,
                progress == null ? (Action<float, string>)null :
                    (localProgress, localLabel) =>
                    {
                        // The mesh build's own progress is clamped to 0..1 and mapped onto
                        // 0.55..1.0, so a local value of 0.5 is reported as 0.775.
                        float mappedProgress = 0.55f + (Math.Max(0f, Math.Min(1f, localProgress)) * 0.45f);
                        progress(mappedProgress, localLabel);
                    }, "PainterlyMesh.FromFaceAdjacencyRuntime");
            stageStopwatch.Stop();
            report.PainterlyMeshBuildMs = stageStopwatch.ElapsedMilliseconds;

            totalStopwatch.Stop();
            // Success and ownership depend only on FromBuildData returning a mesh, because every
            // earlier failure has already thrown.
            report.Success = runtimeMesh != null;
            report.VertexCount = vertexCount;
            report.FaceCount = faceCount;
            report.HalfEdgeCount = halfEdgeCount;
            report.UniqueEdgeCount = uniqueEdgeCount;
            report.BoundaryEdgeCount = boundaryEdgeCount;
            report.InteriorEdgeCount = interiorEdgeCount;
            report.ConnectedCols = connectedCols;
            report.ConnectedFaceCols = connectedFaceCols;
            report.MaxNeighborCount = maxNeighborCount;
            report.MaxIncidentFaceCount = maxIncidentFaceCount;
            report.RuntimeOwnedByFAM = runtimeMesh != null;
            report.TotalBuildMs = totalStopwatch.ElapsedMilliseconds;
            // Runs after all stage timings are set, because it compares them.
            SetDominantStage(report);
            report.Messages.Add("PainterlyMesh runtime buffers were built directly from FaceAdjacency runtime data.");
            report.Messages.Add($"Direct FAM bridge | UniqueEdges={report.UniqueEdgeCount} | InteriorEdges={report.InteriorEdgeCount} | BoundaryEdges={report.BoundaryEdgeCount}");
            report.Messages.Add($"Stage timings | Extract={report.ExtractRuntimeArraysMs}ms | CountTopology={report.CountTopologyMs}ms | BuildVertexTables={report.BuildVertexTablesMs}ms | BuildBorderGraph={report.BuildBorderGraphMs}ms | BorderDistance={report.BorderDistanceMs}ms | BorderWait={report.BorderDistanceWaitMs}ms | BuildHalfEdges={report.BuildHalfEdgesMs}ms | PainterlyMesh={report.PainterlyMeshBuildMs}ms | Total={report.TotalBuildMs}ms");
            report.Messages.Add($"Border solve | Source={(string.IsNullOrWhiteSpace(report.BorderDistanceSource) ? "Unknown" : report.BorderDistanceSource)} | GraphEdges={report.BorderGraphEdgeCount} | AvgEdge≈{report.AverageEdgeLengthEstimate:0.####} | GpuSweeps={report.BorderDistanceGpuSweepCount} | CpuFallback={report.BorderDistanceCpuFallbackUsed} | GpuAccepted={report.BorderDistanceGpuAccepted} | Overlap={report.BorderDistanceOverlapMs}ms");
            report.Messages.Add($"Dominant runtime simulation stage: {(string.IsNullOrWhiteSpace(report.DominantStage) ? "Unknown" : report.DominantStage)} ({report.DominantStageMs}ms).");
            report.Messages.Add("Legacy reset-time PainterlyMesh.FromRhinoMesh boundary was not used.");

            // Returns the packed neighbour table and its counts alongside the mesh and the report.
            return new FaceAdjacencyRuntimeSimulationBuildResult
            {
                RuntimeMesh = runtimeMesh,
                Report = report,
                ConnectedVertices = connectedVertices,
                ConnectedVertexCounts = connectedVertexCounts,
            };
        }

        /// <summary>
        /// Turns unique edge i into half-edge 2i, on the owning face and starting at StartVertex,
        /// and half-edge 2i+1. That twin lies on the neighbour and starts at TwinStartVertex, or
        /// for a boundary edge has face -1 and starts at EndVertex. A faceCount by 3 map records
        /// which half-edge sits in each face slot; the second pass reads it to link each face's
        /// three half-edges into a cycle.
        /// </summary>
        private static HalfEdgeGPU[] BuildHalfEdges(UniqueRuntimeEdge[] uniqueEdges, int faceCount, out int halfEdgeCount)
        {
            if (uniqueEdges == null)
                throw new ArgumentNullException(nameof(uniqueEdges));

            // Starts at -1 so that unfilled slots and duplicate claims can be detected.
            var faceEdgeToHalfEdge = CreateFilled2D(faceCount, 3, -1);
            halfEdgeCount = uniqueEdges.Length * 2;
            var halfEdges = new HalfEdgeGPU[halfEdgeCount];

            Parallel.For(0, uniqueEdges.Length, edgeIndex =>
            {
                var edge = uniqueEdges[edgeIndex];
                int primaryIndex = edgeIndex * 2;
                int twinIndex = primaryIndex + 1;

                // Each face slot must be claimed exactly once: as a primary by its owning face, or
                // as a twin by the lower-indexed neighbour.
                if (faceEdgeToHalfEdge[edge.Face, edge.FaceSlot] >= 0)
                    throw new InvalidOperationException("FAM-native half-edge build encountered a duplicate primary face-edge assignment.");
                halfEdges[primaryIndex] = new HalfEdgeGPU(-1, -1, edge.StartVertex, edge.Face);
                faceEdgeToHalfEdge[edge.Face, edge.FaceSlot] = primaryIndex;

                if (edge.AdjFace >= 0)
                {
                    if (faceEdgeToHalfEdge[edge.AdjFace, edge.AdjSlot] >= 0)
                        throw new InvalidOperationException("FAM-native half-edge build encountered a duplicate reciprocal face-edge assignment.");

                    halfEdges[twinIndex] = new HalfEdgeGPU(-1, -1, edge.TwinStartVertex, edge.AdjFace);
                    faceEdgeToHalfEdge[edge.AdjFace, edge.AdjSlot] = twinIndex;
                }
                else
                {
                    // Boundary twins belong to no face and never enter faceEdgeToHalfEdge, so the
                    // second pass never links them.
                    halfEdges[twinIndex] = new HalfEdgeGPU(-1, -1, edge.EndVertex, -1);
                }
            });

            // By now every face should have all three slots mapped; a missing slot means the
            // adjacency was incomplete.
            Parallel.For(0, faceCount, faceIndex =>
            {
                int e0 = faceEdgeToHalfEdge[faceIndex, 0];
                int e1 = faceEdgeToHalfEdge[faceIndex, 1];
                int e2 = faceEdgeToHalfEdge[faceIndex, 2];
                if (e0 < 0 || e1 < 0 || e2 < 0)
                    throw new InvalidOperationException("FAM-native half-edge build could not map a complete face cycle.");

                var edge0 = halfEdges[e0];
                var edge1 = halfEdges[e1];
                var edge2 = halfEdges[e2];

                // Links follow slot order, 0 to 1 to 2 and back to 0, matching the edge direction
                // from slot k to slot k+1.
                edge0.NextHalfEdge = e1;
                edge0.PrevHalfEdge = e2;
                edge1.NextHalfEdge = e2;
                edge1.PrevHalfEdge = e0;
                edge2.NextHalfEdge = e0;
                edge2.PrevHalfEdge = e1;

                halfEdges[e0] = edge0;
                halfEdges[e1] = edge1;
                halfEdges[e2] = edge2;
            });

            return halfEdges;
        }

        /// <summary>
        /// Builds one graph edge per unique edge and computes the mean Euclidean length of those
        /// edges. Each worker sums lengths locally and adds its subtotal under the lock once, so
        /// the lock is taken per worker, not per edge. Edges of length 1, 2 and 3 give an estimate
        /// of 2. With no edges it returns an empty array and 0.
        /// </summary>
        private static PainterlyMeshTopologyBuilder.GraphEdge[] BuildBorderGraph(UniqueRuntimeEdge[] uniqueEdges, Vector3[] vertices, out float averageEdgeLengthEstimate)
        {
            if (uniqueEdges == null)
                throw new ArgumentNullException(nameof(uniqueEdges));
            if (vertices == null)
                throw new ArgumentNullException(nameof(vertices));
            if (uniqueEdges.Length == 0)
            {
                averageEdgeLengthEstimate = 0f;
                return Array.Empty<PainterlyMeshTopologyBuilder.GraphEdge>();
            }

            var graphEdges = new PainterlyMeshTopologyBuilder.GraphEdge[uniqueEdges.Length];
            double totalEdgeLength = 0.0;
            object sumLock = new object();

            Parallel.For(0, uniqueEdges.Length,
                () => 0.0,
                (i, _, localSum) =>
                {
                    var edge = uniqueEdges[i];
                    graphEdges[i] = new PainterlyMeshTopologyBuilder.GraphEdge(edge.StartVertex, edge.EndVertex);
                    return localSum + Distance(vertices[edge.StartVertex], vertices[edge.EndVertex]);
                },
                localSum => { lock (sumLock) totalEdgeLength += localSum; });

            averageEdgeLengthEstimate = uniqueEdges.Length > 0
                ? (float)(totalEdgeLength / uniqueEdges.Length) : 0f;
            return graphEdges;
        }

        private static void IncrementCount(int[] counts, int index, int limit, string label)
        {
            ValidateVertexIndex(index, limit, label);
            counts[index]++;
        }

        private static void AddIncidentFace(int[,] connectedFaces, int[] writes, int vertex, int faceIndex, int vertexCount)
        {
            ValidateVertexIndex(vertex, vertexCount, "incident-face");
            int write = writes[vertex];
            if (write < 0 || write >= connectedFaces.GetLength(1))
                throw new InvalidOperationException($"FAM-native runtime build exceeded the packed incident-face capacity for vertex {vertex}.");
            connectedFaces[vertex, write] = faceIndex;
            writes[vertex] = write + 1;
        }

        private static void AddNeighbor(int[,] connectedVertices, int[] writes, int source, int target, int vertexCount)
        {
            ValidateVertexIndex(source, vertexCount, "neighbor source");
            ValidateVertexIndex(target, vertexCount, "neighbor target");

            int write = writes[source];
            if (write < 0 || write >= connectedVertices.GetLength(1))
                throw new InvalidOperationException($"FAM-native runtime build exceeded the packed vertex-neighbor capacity for vertex {source}.");
            connectedVertices[source, write] = target;
            writes[source] = write + 1;
        }

        /// <summary>
        /// Rows are filled in parallel. A value of 0 returns the new array at once, since new int
        /// arrays already start zeroed.
        /// </summary>
        private static int[,] CreateFilled2D(int rows, int cols, int value)
        {
            var data = new int[rows, cols];
            if (value == 0) return data;

            Parallel.For(0, rows, i =>
            {
                for (int j = 0; j < cols; j++)
                    data[i, j] = value;
            });

            return data;
        }

        /// <summary>
        /// Requires the neighbour to name faceIndex back across adjacentSlot, and to run the shared
        /// edge from endVertex to startVertex, which holds only when both faces wind the same way.
        /// On success, twinStartVertex equals endVertex.
        /// </summary>
        private static void ValidateAdjacentEdgeReference(
            FaceAdjacencyRuntime runtime,
            int[,] faces,
            int faceCount,
            int faceIndex,
            int edgeSlot,
            int adjacentFace,
            byte adjacentSlot,
            int startVertex,
            int endVertex,
            out int twinStartVertex)
        {
            if (adjacentFace < 0 || adjacentFace >= faceCount)
                throw new InvalidOperationException("FAM-native runtime build encountered an out-of-range adjacent face index.");
            // The packed field is two bits wide, so 3 is the only out-of-range value that can
            // arrive here.
            if (adjacentSlot >= 3)
                throw new InvalidOperationException("FAM-native runtime build encountered an invalid reciprocal edge slot.");

            int reciprocalFace = GetAdjacentFace(runtime, adjacentFace, adjacentSlot);
            if (reciprocalFace != faceIndex)
                throw new InvalidOperationException($"FAM-native runtime build detected asymmetric face adjacency at face {faceIndex} edge {edgeSlot}.");

            twinStartVertex = GetFaceVertex(faces, adjacentFace, adjacentSlot);
            int twinEnd = GetFaceVertex(faces, adjacentFace, NextSlot(adjacentSlot));
            if (twinStartVertex != endVertex || twinEnd != startVertex)
                throw new InvalidOperationException($"FAM-native runtime build detected a reciprocal edge orientation mismatch at face {faceIndex} edge {edgeSlot}.");
        }

        /// <summary>
        /// Face adjacency is stored as three parallel arrays, one per edge slot.
        /// </summary>
        private static int GetAdjacentFace(FaceAdjacencyRuntime runtime, int faceIndex, int edgeSlot)
        {
            switch (edgeSlot)
            {
                case 0: return runtime.AdjFace0[faceIndex];
                case 1: return runtime.AdjFace1[faceIndex];
                case 2: return runtime.AdjFace2[faceIndex];
                default: throw new ArgumentOutOfRangeException(nameof(edgeSlot));
            }
        }

        /// <summary>
        /// Every negative neighbour becomes -1.
        /// </summary>
        private static int NormalizeAdjacentFace(int adjacentFace, int faceIndex, int faceCount, int edgeSlot)
        {
            if (adjacentFace < 0)
                return -1;
            if (adjacentFace >= faceCount)
                throw new InvalidOperationException($"FAM-native runtime build encountered an out-of-range adjacent face index at face {faceIndex} edge {edgeSlot}.");
            if (adjacentFace == faceIndex)
                throw new InvalidOperationException($"FAM-native runtime build encountered a face that references itself across edge {edgeSlot}.");
            return adjacentFace;
        }

        private static byte GetAdjacentEdgeSlot(FaceAdjacencyRuntime runtime, int faceIndex, int edgeSlot)
        {
            // Two bits per slot, with slot k in bits 2k and 2k+1. Packed 0b100100 gives slot 0 →
            // 0, slot 1 → 1 and slot 2 → 2.
            return (byte)((runtime.AdjacentEdgeSlotsPacked[faceIndex] >> (edgeSlot * 2)) & 0b11);
        }

        private static int GetFaceVertex(int[,] faces, int faceIndex, int edgeSlot)
        {
            return faces[faceIndex, edgeSlot];
        }

        private static int NextSlot(int edgeSlot)
        {
            // Wraps slot 2 back to 0.
            return (edgeSlot + 1) % 3;
        }

        /// <summary>
        /// Decides which face owns an edge: a boundary edge always belongs to its face, an interior
        /// edge only to the lower index of the pair. It repeats the range and self checks because
        /// the counting passes call it on raw runtime adjacency.
        /// </summary>
        private static bool ShouldCreateUniqueEdge(int faceIndex, int adjacentFace, int faceCount)
        {
            if (adjacentFace < 0)
                return true;
            if (adjacentFace >= faceCount)
                throw new InvalidOperationException("FAM-native runtime build encountered an out-of-range adjacent face index.");
            if (adjacentFace == faceIndex)
                throw new InvalidOperationException("FAM-native runtime build encountered a face that references itself across an edge.");
            return faceIndex < adjacentFace;
        }

        /// <summary>
        /// Rejects negatives and anything at or above vertexCount; label names the failing check in
        /// the message.
        /// </summary>
        private static void ValidateVertexIndex(int vertexIndex, int vertexCount, string label)
        {
            if (vertexIndex < 0 || vertexIndex >= vertexCount)
                throw new InvalidOperationException($"FAM-native runtime build encountered an invalid {label} vertex index.");
        }

        /// <summary>
        /// Euclidean distance using float arithmetic and a double square root.
        /// </summary>
        private static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.X - b.X;
            float dy = a.Y - b.Y;
            float dz = a.Z - b.Z;
            return (float)Math.Sqrt((dx * dx) + (dy * dy) + (dz * dz));
        }

        /// <summary>
        /// Picks the stage with the largest elapsed time, starting from Extract. BorderDistance is
        /// the background solve's time, which overlaps BuildHalfEdges, so it can win even when the
        /// wait was short.
        /// </summary>
        private static void SetDominantStage(FaceAdjacencyRuntimeSimulationBuildReport report)
        {
            if (report == null)
                return;

            string dominantLabel = "Extract";
            long dominantMs = report.ExtractRuntimeArraysMs;

            ConsiderStage(report.CountTopologyMs, "CountTopology", ref dominantLabel, ref dominantMs);
            ConsiderStage(report.BuildVertexTablesMs, "BuildVertexTables", ref dominantLabel, ref dominantMs);
            ConsiderStage(report.BuildBorderGraphMs, "BuildBorderGraph", ref dominantLabel, ref dominantMs);
            ConsiderStage(report.BorderDistanceMs, "BorderDistance", ref dominantLabel, ref dominantMs);
            ConsiderStage(report.BuildHalfEdgesMs, "BuildHalfEdges", ref dominantLabel, ref dominantMs);
            ConsiderStage(report.PainterlyMeshBuildMs, "PainterlyMesh", ref dominantLabel, ref dominantMs);

            report.DominantStage = dominantLabel;
            report.DominantStageMs = dominantMs;
        }

        /// <summary>
        /// Strictly greater, so a tie keeps the earlier stage.
        /// </summary>
        private static void ConsiderStage(long candidateMs, string candidateLabel, ref string dominantLabel, ref long dominantMs)
        {
            if (candidateMs > dominantMs)
            {
                dominantLabel = candidateLabel;
                dominantMs = candidateMs;
            }
        }
    }
}
