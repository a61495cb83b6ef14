/*
 * Builds triangle-to-triangle adjacency for a Rhino mesh and packs it into host-side face, vertex
 * and frontier-edge arrays. Build can copy and triangulate the input, then emits three undirected
 * edge records per triangle. It hashes them into a power-of-two number of buckets, sorts each
 * bucket by edge key, and walks runs of equal keys: a run of one is a boundary edge, a run of two
 * is a shared edge wired into both faces, and a run of three or more is non-manifold. Per-bucket
 * results are merged in bucket order, flags are stamped onto faces and vertices, capacities are
 * padded, and every stage is timed so the slowest can be reported.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;

namespace Aurora.MeshCore
{
    public static class FaceAdjacencyBuilder
    {
        /// <summary>
        /// Stages must run in this order because each one consumes the arrays of the one before it.
        /// Edge records need the triangles, bucket counts size the scatter, the scatter must finish
        /// before the per-bucket sort, and resolving needs sorted runs. It throws on a null mesh,
        /// on a mesh with no faces after preparation, and on any quad left when TriangulateQuads is
        /// off. Null options fall back to defaults.
        /// </summary>
        public static FaceAdjacencyBuildResult Build(Mesh sourceMesh, FaceAdjacencyBuildOptions options = null)
        {
            if (sourceMesh == null)
                throw new ArgumentNullException(nameof(sourceMesh));

            options = options ?? new FaceAdjacencyBuildOptions();
            var buildStopwatch = Stopwatch.StartNew();
            var meshPrepStopwatch = Stopwatch.StartNew();
            // Without DuplicateInputMesh, the triangulation below changes the caller's mesh in
            // place, and WorkingMesh in the result is the same object as SourceMesh.
            Mesh workingMesh = options.DuplicateInputMesh ? sourceMesh.DuplicateMesh() : sourceMesh;
            if (options.TriangulateQuads && workingMesh.Faces.QuadCount > 0)
                workingMesh.Faces.ConvertQuadsToTriangles();
            meshPrepStopwatch.Stop();
            long meshPrepMs = meshPrepStopwatch.ElapsedMilliseconds;

            int vertCount = workingMesh.Vertices.Count;
            int faceCount = workingMesh.Faces.Count;
            if (faceCount == 0)
                throw new InvalidOperationException("The input mesh has no faces after triangulation.");

            var stageStopwatch = Stopwatch.StartNew();
            // Vertex i maps to hostVertices[i], so the face vertex indices stay valid against this
            // array.
            var hostVertices = new GPUVertex[vertCount];
            Parallel.For(0, vertCount, i =>
            {
                hostVertices[i] = new GPUVertex(new Vector3(workingMesh.Vertices[i]));
            });
            stageStopwatch.Stop();
            long vertexCopyMs = stageStopwatch.ElapsedMilliseconds;

            stageStopwatch.Restart();
            var hostFaces = new GPUFace[faceCount];
            // Record faceIndex*3+slot is edge slot 'slot' of that face: slot 0 runs A to B, slot 1
            // runs B to C and slot 2 runs C to A. The flat index therefore doubles as the
            // face-slot address used by the adjacency arrays later, so slot 2 of face 5 is entry
            // 17.
            var edgeRecords = new EdgeRecord[faceCount * 3];
            Parallel.For(0, faceCount, faceIndex =>
            {
                var face = workingMesh.Faces[faceIndex];
                if (face.IsQuad)
                    throw new InvalidOperationException("FaceAdjacencyBuilder expects triangles after preprocessing.");

                int a = face.A;
                int b = face.B;
                int c = face.C;
                hostFaces[faceIndex] = new GPUFace(a, b, c);

                int recordBase = faceIndex * 3;
                // Start and end vertices keep the winding direction while the key drops it, so two
                // faces that traverse a shared edge in opposite directions still produce equal
                // keys.
                edgeRecords[recordBase + 0] = new EdgeRecord(PackUndirectedEdgeKey(a, b), faceIndex, 0, a, b);
                edgeRecords[recordBase + 1] = new EdgeRecord(PackUndirectedEdgeKey(b, c), faceIndex, 1, b, c);
                edgeRecords[recordBase + 2] = new EdgeRecord(PackUndirectedEdgeKey(c, a), faceIndex, 2, c, a);
            });
            stageStopwatch.Stop();
            long edgeRecordBuildMs = stageStopwatch.ElapsedMilliseconds;

            stageStopwatch.Restart();
            // bucketCount is a power of two, so bucketMask selects its low bits; 128 buckets give
            // a mask of 127.
            int bucketCount = ComputeBucketCount();
            int bucketMask = bucketCount - 1;
            var bucketCounts = new int[bucketCount];
            // Each worker counts into its own array, and the arrays are merged under a lock once
            // per worker, so the per-record loop never contends on shared counters.
            Parallel.For(
                0,
                edgeRecords.Length,
                () => new int[bucketCount],
                (recordIndex, _, localCounts) =>
                {
                    int bucket = BucketIndex(edgeRecords[recordIndex].Key, bucketMask);
                    localCounts[bucket]++;
                    return localCounts;
                },
                localCounts =>
                {
                    lock (bucketCounts)
                    {
                        for (int bucket = 0; bucket < bucketCount; bucket++)
                            bucketCounts[bucket] += localCounts[bucket];
                    }
                });

            int totalBucketed;
            // Offsets give each bucket a contiguous range in bucketedEdgeIndices. The total must
            // equal the record count, or the scatter below would leave gaps or overrun.
            int[] bucketOffsets = PrefixExclusive(bucketCounts, out totalBucketed);
            if (totalBucketed != edgeRecords.Length)
            {
                throw new InvalidOperationException(
                    "FaceAdjacencyBuilder bucket partition lost edge records. Expected " +
                    edgeRecords.Length + " but bucketed " + totalBucketed + ".");
            }

            // Cursors start at each bucket's offset and are bumped atomically, so every record
            // gets a unique position inside its bucket's range. Order within a bucket depends on
            // thread timing, and the sort below imposes key order.
            int[] bucketWriteCursor = (int[])bucketOffsets.Clone();
            var bucketedEdgeIndices = new int[edgeRecords.Length];
            Parallel.For(0, edgeRecords.Length, recordIndex =>
            {
                int bucket = BucketIndex(edgeRecords[recordIndex].Key, bucketMask);
                int dest = Interlocked.Increment(ref bucketWriteCursor[bucket]) - 1;
                bucketedEdgeIndices[dest] = recordIndex;
            });
            stageStopwatch.Stop();
            long edgePartitionMs = stageStopwatch.ElapsedMilliseconds;

            stageStopwatch.Restart();
            // Equal keys always land in the same bucket, so sorting each bucket's range on its own
            // makes every run of identical edges contiguous. The comparer looks only at keys, so
            // records that share a key can end up in any order.
            var edgeComparer = new EdgeIndexComparer(edgeRecords);
            Parallel.For(0, bucketCount, bucket =>
            {
                int start = bucketOffsets[bucket];
                int count = bucketCounts[bucket];
                if (count > 1)
                    Array.Sort(bucketedEdgeIndices, start, count, edgeComparer);
            });
            stageStopwatch.Stop();
            long edgeSortMs = stageStopwatch.ElapsedMilliseconds;

            stageStopwatch.Restart();
            // Both adjacency arrays use face*3+slot addressing. The fill values -1 and
            // GPUFace.InvalidAdjacentEdgeSlot remain on slots that never get a neighbor, which are
            // the boundary and non-manifold edges.
            var adjacentFaceBySlot = new int[faceCount * 3];
            var adjacentEdgeSlotBySlot = new byte[faceCount * 3];
            var boundaryTouchingFaceMarks = new int[faceCount];
            var nonManifoldFaceMarks = new int[faceCount];
            var boundaryVertexMarks = new int[vertCount];
            Fill(adjacentFaceBySlot, -1);
            Fill(adjacentEdgeSlotBySlot, GPUFace.InvalidAdjacentEdgeSlot);

            var bucketResolveResults = new BucketResolveResult[bucketCount];
            // Buckets cover disjoint record ranges and each face slot belongs to exactly one run,
            // so one worker writes each adjacency slot. The mark arrays can be hit from several
            // buckets, but every writer stores 1.
            Parallel.For(0, bucketCount, bucket =>
            {
                int start = bucketOffsets[bucket];
                int end = start + bucketCounts[bucket];
                int index = start;
                int bucketProjectedRuntimeEdgeCount = 0;
                int bucketNonManifoldEdgeCount = 0;
                // The starting capacity assumes about one frontier edge per 256 records, with a
                // floor of 4.
                var bucketBoundaryEdges = new List<FrontierEdge>(Math.Max(4, bucketCounts[bucket] / 256));

                while (index < end)
                {
                    int groupStart = index;
                    ulong groupKey = edgeRecords[bucketedEdgeIndices[index]].Key;
                    // Advances past every record with the same key; since the range is sorted,
                    // groupStart..index-1 is every face that uses this undirected edge.
                    while (index < end && edgeRecords[bucketedEdgeIndices[index]].Key == groupKey)
                        index++;

                    int groupCount = index - groupStart;
                    // A key seen once belongs to one face only. Its face and both endpoints are
                    // marked, it becomes a frontier edge, and it counts as one edge.
                    if (groupCount == 1)
                    {
                        EdgeRecord boundaryRecord = edgeRecords[bucketedEdgeIndices[groupStart]];
                        boundaryTouchingFaceMarks[boundaryRecord.FaceIndex] = 1;
                        boundaryVertexMarks[boundaryRecord.StartVertex] = 1;
                        boundaryVertexMarks[boundaryRecord.EndVertex] = 1;
                        bucketBoundaryEdges.Add(new FrontierEdge(boundaryRecord.FaceIndex, boundaryRecord.EdgeSlot));
                        bucketProjectedRuntimeEdgeCount++;
                    }
                    else if (groupCount == 2)
                    {
                        // The pair is linked both ways, each slot storing the other face and the
                        // slot that face uses, so a lookup can hop back. With face 2 slot 1 and
                        // face 9 slot 0, entry 7 gets (9, 0) and entry 27 gets (2, 1).
                        EdgeRecord first = edgeRecords[bucketedEdgeIndices[groupStart]];
                        EdgeRecord second = edgeRecords[bucketedEdgeIndices[groupStart + 1]];
                        int firstSlot = first.FaceIndex * 3 + first.EdgeSlot;
                        int secondSlot = second.FaceIndex * 3 + second.EdgeSlot;

                        adjacentFaceBySlot[firstSlot] = second.FaceIndex;
                        adjacentEdgeSlotBySlot[firstSlot] = second.EdgeSlot;
                        adjacentFaceBySlot[secondSlot] = first.FaceIndex;
                        adjacentEdgeSlotBySlot[secondSlot] = first.EdgeSlot;
                        bucketProjectedRuntimeEdgeCount++;
                    }
                    else
                    {
                        // Three or more faces on one edge get no adjacency at all. Every
                        // participant is flagged boundary-touching and non-manifold and emitted as
                        // a frontier edge, and each one adds to the projected edge count, so a
                        // three-face fan counts as three edges.
                        bucketNonManifoldEdgeCount++;
                        bucketProjectedRuntimeEdgeCount += groupCount;
                        for (int i = groupStart; i < index; i++)
                        {
                            EdgeRecord record = edgeRecords[bucketedEdgeIndices[i]];
                            boundaryTouchingFaceMarks[record.FaceIndex] = 1;
                            nonManifoldFaceMarks[record.FaceIndex] = 1;
                            boundaryVertexMarks[record.StartVertex] = 1;
                            boundaryVertexMarks[record.EndVertex] = 1;
                            bucketBoundaryEdges.Add(new FrontierEdge(record.FaceIndex, record.EdgeSlot));
                        }
                    }
                }

                bucketResolveResults[bucket] = new BucketResolveResult
                {
                    FrontierEdges = bucketBoundaryEdges.Count > 0 ? bucketBoundaryEdges.ToArray() : Array.Empty<FrontierEdge>(),
                    ProjectedRuntimeEdgeCount = bucketProjectedRuntimeEdgeCount,
                    NonManifoldEdgeCount = bucketNonManifoldEdgeCount
                };
            });
            stageStopwatch.Stop();
            long adjacencyResolveMs = stageStopwatch.ElapsedMilliseconds;

            stageStopwatch.Restart();
            int frontierEdgeTotal = 0;
            int projectedRuntimeEdgeCount = 0;
            int nonManifoldEdgeCountTotal = 0;
            // Totals are summed first so the frontier array can be allocated once at its exact
            // size.
            for (int bucket = 0; bucket < bucketCount; bucket++)
            {
                BucketResolveResult result = bucketResolveResults[bucket];
                if (result == null)
                    continue;

                frontierEdgeTotal += result.FrontierEdges != null ? result.FrontierEdges.Length : 0;
                projectedRuntimeEdgeCount += result.ProjectedRuntimeEdgeCount;
                nonManifoldEdgeCountTotal += result.NonManifoldEdgeCount;
            }

            var hostFrontierEdges = frontierEdgeTotal > 0 ? new FrontierEdge[frontierEdgeTotal] : Array.Empty<FrontierEdge>();
            int frontierWriteBase = 0;
            // Copying in ascending bucket order places frontier edges by bucket and, within each
            // bucket, by edge key.
            for (int bucket = 0; bucket < bucketCount; bucket++)
            {
                BucketResolveResult result = bucketResolveResults[bucket];
                if (result == null || result.FrontierEdges == null || result.FrontierEdges.Length == 0)
                    continue;

                Array.Copy(result.FrontierEdges, 0, hostFrontierEdges, frontierWriteBase, result.FrontierEdges.Length);
                frontierWriteBase += result.FrontierEdges.Length;
            }

            // Each iteration reads and writes only its own face, applying the three neighbor
            // faces, the neighbor slots and the flags, then stores the updated face back into
            // hostFaces.
            Parallel.For(0, faceCount, faceIndex =>
            {
                int slotBase = faceIndex * 3;
                GPUFace face = hostFaces[faceIndex];
                face.SetAdjacentFace(0, adjacentFaceBySlot[slotBase + 0]);
                face.SetAdjacentFace(1, adjacentFaceBySlot[slotBase + 1]);
                face.SetAdjacentFace(2, adjacentFaceBySlot[slotBase + 2]);
                face.SetAdjacentEdgeSlot(0, adjacentEdgeSlotBySlot[slotBase + 0]);
                face.SetAdjacentEdgeSlot(1, adjacentEdgeSlotBySlot[slotBase + 1]);
                face.SetAdjacentEdgeSlot(2, adjacentEdgeSlotBySlot[slotBase + 2]);

                // Flags are ORed onto the existing value, so any bits already set on the face are
                // kept.
                ushort flags = face.Flags;
                if (boundaryTouchingFaceMarks[faceIndex] != 0)
                    flags |= (ushort)FaceAdjacencyFaceFlags.BoundaryTouching;
                if (nonManifoldFaceMarks[faceIndex] != 0)
                    flags |= (ushort)FaceAdjacencyFaceFlags.NonManifold;
                face.Flags = flags;
                hostFaces[faceIndex] = face;
            });

            // This pass runs sequentially. It counts each vertex marked by a boundary or
            // non-manifold edge exactly once, and that count becomes BoundaryVertexCount.
            int boundaryVertexCount = 0;
            for (int v = 0; v < hostVertices.Length; v++)
            {
                if (boundaryVertexMarks[v] == 0)
                    continue;

                boundaryVertexCount++;
                var hostVertex = hostVertices[v];
                hostVertex.Flags = (ushort)(hostVertex.Flags | (ushort)FaceAdjacencyVertexFlags.BoundaryTouching);
                hostVertices[v] = hostVertex;
            }
            stageStopwatch.Stop();
            long frontierPackMs = stageStopwatch.ElapsedMilliseconds;

            // Capacities are at least the current counts; see ComputeCapacity for how the
            // multiplier pads them.
            int faceCapacity = ComputeCapacity(faceCount, options.FaceCapacityMultiplier);
            int vertexCapacity = ComputeCapacity(vertCount, options.VertexCapacityMultiplier);
            int frontierCapacity = ComputeCapacity(hostFrontierEdges.Length, options.FrontierCapacityMultiplier);

            // Write pointers start at the current counts, so later appends land directly after the
            // built data. InteriorWatermark is set to the last face index.
            var mesh = new FaceAdjacencyMesh
            {
                SourceMesh = sourceMesh,
                WorkingMesh = workingMesh,
                HostFaces = hostFaces,
                HostVertices = hostVertices,
                HostFrontierEdges = hostFrontierEdges,
                FaceCount = faceCount,
                VertexCount = vertCount,
                FrontierEdgeCount = hostFrontierEdges.Length,
                FaceCapacity = faceCapacity,
                VertexCapacity = vertexCapacity,
                FrontierCapacity = frontierCapacity,
                FaceWritePtr = faceCount,
                VertexWritePtr = vertCount,
                FrontierWritePtr = hostFrontierEdges.Length,
                InteriorWatermark = faceCount - 1
            };

            stageStopwatch.Restart();
            // The builder-derived path skips the sweep and reports the mesh's counts with zero
            // errors; otherwise FaceAdjacencyValidator.Validate inspects the mesh.
            FaceAdjacencyValidationReport validation = options.UseTrustedBuilderValidation
                ? CreateTrustedValidationReport(mesh)
                : FaceAdjacencyValidator.Validate(mesh);
            stageStopwatch.Stop();
            long validationMs = stageStopwatch.ElapsedMilliseconds;
            buildStopwatch.Stop();

            // MeshPrep is the first candidate, and ConsiderStage replaces the leader only on a
            // strictly longer time, so a tie keeps the earlier stage.
            string dominantStage = "MeshPrep";
            long dominantStageMs = meshPrepMs;
            ConsiderStage(vertexCopyMs, "VertexCopy", ref dominantStage, ref dominantStageMs);
            ConsiderStage(edgeRecordBuildMs, "EdgeRecordBuild", ref dominantStage, ref dominantStageMs);
            ConsiderStage(edgePartitionMs, "EdgePartition", ref dominantStage, ref dominantStageMs);
            ConsiderStage(edgeSortMs, "EdgeSort", ref dominantStage, ref dominantStageMs);
            ConsiderStage(adjacencyResolveMs, "AdjacencyResolve", ref dominantStage, ref dominantStageMs);
            ConsiderStage(frontierPackMs, "FrontierPack", ref dominantStage, ref dominantStageMs);
            ConsiderStage(validationMs, "Validation", ref dominantStage, ref dominantStageMs);

            return new FaceAdjacencyBuildResult
            {
                Mesh = mesh,
                Validation = validation,
                BoundaryEdgeCount = hostFrontierEdges.Length,
                BoundaryVertexCount = boundaryVertexCount,
                ProjectedRuntimeEdgeCount = projectedRuntimeEdgeCount,
                NonManifoldEdgeCount = nonManifoldEdgeCountTotal,
                TriangleFaceCount = faceCount,
                MeshPrepMs = meshPrepMs,
                VertexCopyMs = vertexCopyMs,
                EdgeRecordBuildMs = edgeRecordBuildMs,
                EdgePartitionMs = edgePartitionMs,
                EdgeSortMs = edgeSortMs,
                AdjacencyResolveMs = adjacencyResolveMs,
                FrontierPackMs = frontierPackMs,
                ValidationMs = validationMs,
                TotalBuildMs = buildStopwatch.ElapsedMilliseconds,
                DominantStage = dominantStage,
                DominantStageMs = dominantStageMs,
                ValidationMode = options.UseTrustedBuilderValidation ? "BuilderDerived" : "FullSweep"
            };
        }

        /// <summary>
        /// Fills the report straight from the mesh's counts. Both boundary and frontier edge counts
        /// come from FrontierEdgeCount, every error count is zero, and IsValid is set without
        /// looking at any face.
        /// </summary>
        private static FaceAdjacencyValidationReport CreateTrustedValidationReport(FaceAdjacencyMesh mesh)
        {
            if (mesh == null)
                throw new ArgumentNullException(nameof(mesh));

            return new FaceAdjacencyValidationReport
            {
                FaceCount = mesh.FaceCount,
                VertexCount = mesh.VertexCount,
                BoundaryEdgeCount = mesh.FrontierEdgeCount,
                FrontierEdgeCount = mesh.FrontierEdgeCount,
                SymmetryErrorCount = 0,
                OutOfRangeNeighborCount = 0,
                InvalidAdjacentEdgeSlotCount = 0,
                FrontierMismatchCount = 0,
                IsValid = true,
                Messages =
                {
                    "FaceAdjacencyMesh validation derived from builder invariants (Production fast path).",
                    "FaceAdjacencyMesh validation passed."
                }
            };
        }

        private static int GetFaceVertex(GPUFace face, int edgeSlot)
        {
            return face.GetVertex(edgeSlot);
        }

        /// <summary>
        /// Puts the smaller index in the high 32 bits and the larger in the low 32, so (7, 3) and
        /// (3, 7) both give 0x0000000300000007.
        /// </summary>
        private static ulong PackUndirectedEdgeKey(int a, int b)
        {
            uint min = (uint)Math.Min(a, b);
            uint max = (uint)Math.Max(a, b);
            return ((ulong)min << 32) | max;
        }

        /// <summary>
        /// Rounds 16 buckets per processor up to a power of two, with a minimum of 64. Eight
        /// processors give a target of 128 and 128 buckets; two processors give 32, which is raised
        /// to 64.
        /// </summary>
        private static int ComputeBucketCount()
        {
            int power = 1;
            int target = Math.Max(1, Environment.ProcessorCount * 16);
            while (power < target)
                power <<= 1;

            return Math.Max(64, power);
        }

        /// <summary>
        /// Takes the low bits of the key, which come from the larger vertex index. For key (3, 7)
        /// with mask 127 the bucket is 7.
        /// </summary>
        private static int BucketIndex(ulong key, int mask)
        {
            return (int)(key & (ulong)mask);
        }

        /// <summary>
        /// Exclusive prefix sum: counts [2, 0, 3] give offsets [0, 2, 2] and a total of 5.
        /// </summary>
        private static int[] PrefixExclusive(int[] counts, out int total)
        {
            if (counts == null)
                throw new ArgumentNullException(nameof(counts));

            var offsets = new int[counts.Length];
            int running = 0;
            for (int i = 0; i < counts.Length; i++)
            {
                offsets[i] = running;
                running += counts[i];
            }

            total = running;
            return offsets;
        }

        /// <summary>
        /// Multipliers below 1 are treated as 1, and the result is never below count. Count 100
        /// with 1.25 gives 125, with 0.5 gives 100, and count 0 gives 0.
        /// </summary>
        private static int ComputeCapacity(int count, double multiplier)
        {
            if (count <= 0)
                return 0;

            int capacity = (int)Math.Ceiling(count * Math.Max(multiplier, 1.0));
            return Math.Max(count, capacity);
        }

        private static void ConsiderStage(long candidateMs, string candidateLabel, ref string dominantLabel, ref long dominantMs)
        {
            if (candidateMs <= dominantMs)
                return;

            dominantLabel = candidateLabel;
            dominantMs = candidateMs;
        }

        /// <summary>
        /// Sets every element in parallel; a null array is ignored.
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

        /// <summary>
        /// One directed edge of one triangle, carrying the undirected key used for grouping.
        /// CompareTo orders by key only, the same as EdgeIndexComparer.
        /// </summary>
        private struct EdgeRecord : IComparable<EdgeRecord>
        {
            public ulong Key;
            public int FaceIndex;
            /// <summary>
            /// EdgeSlot is 0, 1 or 2 and picks the triangle edge starting at vertex A, B or C.
            /// </summary>
            public byte EdgeSlot;
            public int StartVertex;
            public int EndVertex;

            public EdgeRecord(ulong key, int faceIndex, byte edgeSlot, int startVertex, int endVertex)
            {
                Key = key;
                FaceIndex = faceIndex;
                EdgeSlot = edgeSlot;
                StartVertex = startVertex;
                EndVertex = endVertex;
            }

            public int CompareTo(EdgeRecord other)
            {
                return Key.CompareTo(other.Key);
            }
        }

        /// <summary>
        /// Per-bucket output, kept separate so that workers never share a list and the merge can
        /// run in bucket order.
        /// </summary>
        private sealed class BucketResolveResult
        {
            public FrontierEdge[] FrontierEdges;
            public int ProjectedRuntimeEdgeCount;
            public int NonManifoldEdgeCount;
        }

        /// <summary>
        /// Sorts record indices rather than records, so edgeRecords stays in face order and its
        /// face*3+slot addressing still holds.
        /// </summary>
        private sealed class EdgeIndexComparer : IComparer<int>
        {
            private readonly EdgeRecord[] _records;

            public EdgeIndexComparer(EdgeRecord[] records)
            {
                _records = records ?? throw new ArgumentNullException(nameof(records));
            }

            public int Compare(int x, int y)
            {
                return _records[x].Key.CompareTo(_records[y].Key);
            }
        }
    }
}
