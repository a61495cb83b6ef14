/*
 * Turns a Rhino mesh into the flat index tables a PainterlyMesh uses, in one pass through Build.
 * Vertices are copied, each face side becomes an edge record, and the records are sorted so that
 * sides sharing an edge sit together. Each group then yields a graph edge, face adjacency,
 * half-edges and naked flags. Vertex rings and vertex-face lists are filled from those edges and
 * faces, and CalculateDistanceToBorderAdaptive finishes with the border distance field, tried on
 * the GPU and otherwise solved on the CPU. All tables are built on the host; the accelerator is
 * only passed to the distance solve.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;

using NzVector3 = PainterlyExpansion.PainterlyTypes.Vector3;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Topology
{
    /// <summary>
    /// Builds the host-side topology tables of a PainterlyMesh from a Rhino mesh: vertex rings,
    /// vertex-face incidence, face adjacency, paired half-edges (edge e owns half-edges 2e and 2e+1),
    /// naked-vertex flags (0 = naked) and the distance of every vertex to the naked border.
    /// </summary>
    public static class PainterlyMeshTopologyBuilder
    {
        /// <summary>
        /// Result of Build. Two-dimensional tables are padded with -1: Faces and AdjacentFaces have
        /// 3 or 4 columns per face, and ConnectedVertices and ConnectedFaces have at least
        /// topoDepth columns per vertex, with the Count arrays giving how many entries of each row
        /// are filled.
        /// </summary>
        public sealed class BuildData
        {
            public Mesh WorkingMesh;
            public NzVector3[] Vertices;
            public NzVector3[] OriginalVertices;
            public int[,] ConnectedVertices;
            public int[] ConnectedVertexCounts;
            public int[,] ConnectedFaces;
            public int[] ConnectedFaceCounts;
            public int[] NakedVertexFlags;
            public float[] BorderRange;
            public int[,] Faces;
            public int[,] AdjacentFaces;
            public HalfEdgeGPU[] HalfEdges;
        }

        /// <summary>An undirected mesh edge between two vertices.</summary>
        public struct GraphEdge
        {
            public int A;
            public int B;

            public GraphEdge(int a, int b)
            {
                A = a;
                B = b;
            }
        }

        /// <summary>
        /// Diagnostics of one border distance solve: wall time, which solver produced the field,
        /// the number of GPU progress callbacks, and whether the GPU field was accepted or replaced
        /// by the CPU result.
        /// </summary>
        public sealed class BorderDistanceReport
        {
            public long TotalMs;
            public string Source;
            public int GpuSweepCount;
            public bool GpuAccepted;
            public bool UsedCpuFallback;
        }

        public sealed class BorderDistanceResult
        {
            public float[] BorderRange;
            public BorderDistanceReport Report;
        }

        /// <summary>
        /// One face side: Key identifies the undirected edge, while Face and Slot locate the side,
        /// slot s joining corners s and s+1 of the face.
        /// </summary>
        private struct EdgeRecord
        {
            public ulong Key;
            public int Face;
            public int Slot;
        }

        /// <summary>
        /// The steps must run in this order: the next/prev pass needs the pairing results, the
        /// vertex rings need the graph edges, and the distance solve needs the rings, naked flags
        /// and edges. Progress goes from 0 to 1 through the labelled stages.
        /// </summary>
        public static BuildData Build(
            Mesh sourceMesh,
            int topoDepth,
            bool triangleFacesOnly,
            Action<float, string> progress,
            bool duplicateSourceMesh,
            bool compactWorkingMesh,
            Accelerator accelerator)
        {
            if (sourceMesh == null) throw new ArgumentNullException(nameof(sourceMesh));
            if (topoDepth <= 0) throw new ArgumentOutOfRangeException(nameof(topoDepth));

            progress?.Invoke(0.0f, "Preparing working mesh");
            // Without duplication the caller's mesh itself is triangulated and compacted, and
            // WorkingMesh is that same object.
            Mesh mesh = duplicateSourceMesh ? sourceMesh.DuplicateMesh() : sourceMesh;
            if (triangleFacesOnly && mesh.Faces.QuadCount > 0)
                mesh.Faces.ConvertQuadsToTriangles();
            if (compactWorkingMesh)
                mesh.Compact();

            int vertexCount = mesh.Vertices.Count;
            int faceCount = mesh.Faces.Count;
            // Quads are only triangulated when triangleFacesOnly is set; otherwise the tables get
            // four columns and a triangle leaves column 3 at -1.
            int faceWidth = triangleFacesOnly ? 3 : 4;

            var vertices = new NzVector3[vertexCount];
            Parallel.For(0, vertexCount, i =>
            {
                Point3f p = mesh.Vertices[i];
                vertices[i] = new NzVector3(p.X, p.Y, p.Z);
            });
            var originalVertices = (NzVector3[])vertices.Clone();

            progress?.Invoke(0.15f, "Collecting face edges");
            var faces = CreateFilled2D(faceCount, faceWidth, -1);
            var sides = new int[faceCount];
            var faceEdgeOffsets = new int[faceCount + 1];
            for (int f = 0; f < faceCount; f++)
            {
                MeshFace face = mesh.Faces[f];
                sides[f] = face.IsQuad ? 4 : 3;
                faces[f, 0] = face.A;
                faces[f, 1] = face.B;
                faces[f, 2] = face.C;
                if (face.IsQuad)
                    faces[f, 3] = face.D;
                // Prefix sum of side counts, so faceEdgeOffsets[f] is the first record of face f.
                // Example: a triangle, a quad and a triangle give offsets 0, 3, 7, 10, so 10
                // records.
                faceEdgeOffsets[f + 1] = faceEdgeOffsets[f] + sides[f];
            }

            var records = new EdgeRecord[faceEdgeOffsets[faceCount]];
            Parallel.For(0, faceCount, f =>
            {
                for (int s = 0; s < sides[f]; s++)
                {
                    int a = faces[f, s];
                    int b = faces[f, (s + 1) % sides[f]];
                    // Each iteration writes only its own face's fixed slots, so the filled array
                    // does not depend on thread order.
                    records[faceEdgeOffsets[f] + s] = new EdgeRecord { Key = EdgeKey(a, b), Face = f, Slot = s };
                }
            });
            // Sorting brings every side of one edge together. Array.Sort is not stable, so ties on
            // Key fall back to face and then slot, making the lowest face index the first record
            // of each group.
            Array.Sort(records, (x, y) => x.Key != y.Key ? x.Key.CompareTo(y.Key) : (x.Face != y.Face ? x.Face.CompareTo(y.Face) : x.Slot.CompareTo(y.Slot)));

            progress?.Invoke(0.35f, "Pairing half-edges");
            var adjacentFaces = CreateFilled2D(faceCount, faceWidth, -1);
            var faceEdgeHalfEdge = new int[records.Length];
            // Half-edges are appended in twin pairs, two per group plus two per extra face, so
            // this list is filled serially; the capacity is only a starting size.
            var halfEdges = new List<HalfEdgeGPU>(records.Length + records.Length / 4);
            var graphEdges = new List<GraphEdge>(records.Length / 2 + 1);
            var nakedFlags = new int[vertexCount];
            // Every vertex starts at 1 (not naked), and the pairing loop clears it for both ends
            // of an edge with a single face. A vertex used by no face stays 1.
            for (int i = 0; i < vertexCount; i++)
                nakedFlags[i] = 1;

            for (int i = 0; i < records.Length;)
            {
                int j = i + 1;
                // Advance j past all records with the same key: records i to j-1 are the sides of
                // one edge, and j-i is the number of faces on it.
                while (j < records.Length && records[j].Key == records[i].Key)
                    j++;

                EdgeRecord first = records[i];
                int start = faces[first.Face, first.Slot];
                int end = faces[first.Face, (first.Slot + 1) % sides[first.Face]];
                // One graph edge per distinct key, oriented by the first face's winding, whatever
                // the number of faces on the edge.
                graphEdges.Add(new GraphEdge(start, end));

                // The first two faces on an edge share one edge; further faces on a non-manifold edge
                // each get an edge of their own with a boundary twin.
                faceEdgeHalfEdge[faceEdgeOffsets[first.Face] + first.Slot] = halfEdges.Count;
                // The index stored just above is the one this Add takes, so each face side maps to
                // its own half-edge for the next/prev pass below.
                halfEdges.Add(new HalfEdgeGPU(-1, -1, start, first.Face));
                if (j - i >= 2)
                {
                    EdgeRecord second = records[i + 1];
                    adjacentFaces[first.Face, first.Slot] = second.Face;
                    adjacentFaces[second.Face, second.Slot] = first.Face;
                    faceEdgeHalfEdge[faceEdgeOffsets[second.Face] + second.Slot] = halfEdges.Count;
                    halfEdges.Add(new HalfEdgeGPU(-1, -1, faces[second.Face, second.Slot], second.Face));
                }
                else
                {
                    // Single-face edge: the twin is created from end with face -1, both end
                    // vertices become naked, and AdjacentFaces keeps -1 for this side.
                    halfEdges.Add(new HalfEdgeGPU(-1, -1, end, -1));
                    nakedFlags[start] = 0;
                    nakedFlags[end] = 0;
                }

                // These extra faces add no AdjacentFaces entry and no graph edge, and leave naked
                // flags as they are.
                for (int k = i + 2; k < j; k++)
                {
                    EdgeRecord extra = records[k];
                    int a = faces[extra.Face, extra.Slot];
                    int b = faces[extra.Face, (extra.Slot + 1) % sides[extra.Face]];
                    faceEdgeHalfEdge[faceEdgeOffsets[extra.Face] + extra.Slot] = halfEdges.Count;
                    halfEdges.Add(new HalfEdgeGPU(-1, -1, a, extra.Face));
                    halfEdges.Add(new HalfEdgeGPU(-1, -1, b, -1));
                }

                i = j;
            }

            HalfEdgeGPU[] halfEdgeArray = halfEdges.ToArray();
            // Links each face's half-edges in a cycle following the face's corner order. Only face
            // half-edges are touched, and boundary twins keep their creation values. Example for a
            // quad: side 3 links forward to side 0 and back to side 2.
            Parallel.For(0, faceCount, f =>
            {
                int n = sides[f];
                for (int s = 0; s < n; s++)
                {
                    int h = faceEdgeHalfEdge[faceEdgeOffsets[f] + s];
                    halfEdgeArray[h].NextHalfEdge = faceEdgeHalfEdge[faceEdgeOffsets[f] + ((s + 1) % n)];
                    halfEdgeArray[h].PrevHalfEdge = faceEdgeHalfEdge[faceEdgeOffsets[f] + ((s + n - 1) % n)];
                }
            });

            progress?.Invoke(0.5f, "Building vertex rings");
            var connectedVertexCounts = new int[vertexCount];
            var connectedFaceCounts = new int[vertexCount];
            // Valence counts come from distinct graph edges, so a neighbour shared by several
            // faces is counted once; face counts come from face corners.
            foreach (GraphEdge e in graphEdges)
            {
                connectedVertexCounts[e.A]++;
                connectedVertexCounts[e.B]++;
            }
            for (int f = 0; f < faceCount; f++)
            {
                for (int s = 0; s < sides[f]; s++)
                    connectedFaceCounts[faces[f, s]]++;
            }

            // Column counts are the larger of topoDepth and the highest count, so no row overflows
            // and topoDepth acts as a minimum width; DefaultIfEmpty gives 0 for a mesh with no
            // vertices. Example: topoDepth 8 and a valence-12 vertex give 12 columns in every row.
            int vertexCols = Math.Max(topoDepth, connectedVertexCounts.DefaultIfEmpty(0).Max());
            int faceCols = Math.Max(topoDepth, connectedFaceCounts.DefaultIfEmpty(0).Max());
            var connectedVertices = CreateFilled2D(vertexCount, vertexCols, -1);
            var connectedFaces = CreateFilled2D(vertexCount, faceCols, -1);
            var vertexWrites = new int[vertexCount];
            var faceWrites = new int[vertexCount];
            // The write counters end equal to the Count arrays, filling each row from column 0 and
            // leaving unused columns at -1.
            foreach (GraphEdge e in graphEdges)
            {
                connectedVertices[e.A, vertexWrites[e.A]++] = e.B;
                connectedVertices[e.B, vertexWrites[e.B]++] = e.A;
            }
            for (int f = 0; f < faceCount; f++)
            {
                for (int s = 0; s < sides[f]; s++)
                {
                    int v = faces[f, s];
                    connectedFaces[v, faceWrites[v]++] = f;
                }
            }

            progress?.Invoke(0.65f, "Solving border distance field");
            GraphEdge[] graphEdgeArray = graphEdges.ToArray();
            // The mean graph edge length, 0 for a mesh without edges, only feeds the plausibility
            // limit of the GPU result.
            float averageEdgeLength = 0f;
            if (graphEdgeArray.Length > 0)
            {
                double total = 0.0;
                foreach (GraphEdge e in graphEdgeArray)
                    total += Distance(vertices[e.A], vertices[e.B]);
                averageEdgeLength = (float)(total / graphEdgeArray.Length);
            }

            // Solver progress is remapped into the last 35 percent of the bar, so p = 0.5 reports
            // 0.825.
            BorderDistanceResult border = CalculateDistanceToBorderAdaptive(
                vertices,
                connectedVertices,
                connectedVertexCounts,
                nakedFlags,
                graphEdgeArray,
                accelerator,
                averageEdgeLength,
                mesh.GetBoundingBox(true),
                progress == null ? (Action<float, string>)null : (p, label) => progress(0.65f + 0.35f * p, label));

            progress?.Invoke(1.0f, "Topology build complete");
            return new BuildData
            {
                WorkingMesh = mesh,
                Vertices = vertices,
                OriginalVertices = originalVertices,
                ConnectedVertices = connectedVertices,
                ConnectedVertexCounts = connectedVertexCounts,
                ConnectedFaces = connectedFaces,
                ConnectedFaceCounts = connectedFaceCounts,
                NakedVertexFlags = nakedFlags,
                BorderRange = border.BorderRange,
                Faces = faces,
                AdjacentFaces = adjacentFaces,
                HalfEdges = halfEdgeArray,
            };
        }

        /// <summary>
        /// Distance along the edges from every vertex to the nearest naked vertex. Runs the ILGPU
        /// relaxation of <see cref="BorderDistanceGpu"/> where the accelerator is a GPU and the mesh is
        /// large enough, and accepts its field only when it is finite and fits the mesh bounds;
        /// otherwise (and on the CPU accelerator) the CPU Dijkstra solve is used.
        /// </summary>
        public static BorderDistanceResult CalculateDistanceToBorderAdaptive(
            NzVector3[] vertices,
            int[,] connectedVertices,
            int[] connectedVertexCounts,
            int[] nakedVertexFlags,
            GraphEdge[] graphEdges,
            Accelerator accelerator,
            float averageEdgeLengthEstimate,
            BoundingBox bounds,
            Action<float, string> progress)
        {
            if (vertices == null) throw new ArgumentNullException(nameof(vertices));
            if (connectedVertices == null) throw new ArgumentNullException(nameof(connectedVertices));

            Stopwatch watch = Stopwatch.StartNew();
            var report = new BorderDistanceReport { Source = "CPU" };
            float[] distance = null;

            int n = vertices.Length;
            // The width comes from the table itself, which in Build can exceed the requested
            // topoDepth.
            int topoDepth = connectedVertices.GetLength(1);
            int[] flatConnected = new int[n * topoDepth];
            // BlockCopy copies the rectangular array in row-major order, so neighbour t of vertex
            // v lands at v * topoDepth + t; the count is in bytes, hence the sizeof(int) factor.
            Buffer.BlockCopy(connectedVertices, 0, flatConnected, 0, flatConnected.Length * sizeof(int));

            // A null edge list is treated as empty, and every neighbour then gets edge id -1.
            graphEdges = graphEdges ?? new GraphEdge[0];
            var edgeIndex = new Dictionary<ulong, int>(graphEdges.Length);
            var edgeLengths = new float[graphEdges.Length];
            for (int e = 0; e < graphEdges.Length; e++)
            {
                // The dictionary maps an order-free key to the edge index; if two edges share a
                // key, the later index wins.
                edgeIndex[EdgeKey(graphEdges[e].A, graphEdges[e].B)] = e;
                edgeLengths[e] = Distance(vertices[graphEdges[e].A], vertices[graphEdges[e].B]);
            }

            var connectedEdgeIds = new int[flatConnected.Length];
            Parallel.For(0, n, v =>
            {
                for (int t = 0; t < topoDepth; t++)
                {
                    int u = flatConnected[v * topoDepth + t];
                    // For each ring slot this stores the id of the edge to that neighbour, or -1
                    // for padding or a neighbour without a matching edge; edgeLengths[id] then
                    // gives its length.
                    connectedEdgeIds[v * topoDepth + t] = u >= 0 && edgeIndex.TryGetValue(EdgeKey(v, u), out int id) ? id : -1;
                }
            });

            // When CanUse returns false the GPU is skipped entirely: the report keeps Source CPU
            // and UsedCpuFallback stays false.
            if (BorderDistanceGpu.CanUse(accelerator, n, topoDepth, flatConnected, connectedVertexCounts, nakedVertexFlags, connectedEdgeIds, edgeLengths))
            {
                // Counts the progress callbacks of the GPU solve, reported as GpuSweepCount, while
                // still forwarding them to the caller.
                int sweeps = 0;
                bool solved = BorderDistanceGpu.TrySolve(
                    accelerator,
                    flatConnected,
                    connectedVertexCounts,
                    nakedVertexFlags,
                    topoDepth,
                    connectedEdgeIds,
                    edgeLengths,
                    out float[] gpuDistance,
                    (p, label) => { sweeps++; progress?.Invoke(p, label); });

                report.GpuSweepCount = sweeps;
                // A solved field is still discarded if IsPlausible rejects it.
                report.GpuAccepted = solved && IsPlausible(gpuDistance, bounds, averageEdgeLengthEstimate);
                if (report.GpuAccepted)
                {
                    distance = gpuDistance;
                    report.Source = "GPU";
                }
                else
                {
                    // UsedCpuFallback marks only a GPU attempt that was rejected, not one that was
                    // skipped.
                    report.UsedCpuFallback = true;
                }
            }

            if (distance == null)
            {
                // Reached when the GPU was not used or its field was rejected; this solve takes
                // the 2D table, not the flattened arrays.
                distance = PainterlyVertexList.CalculateDistanceToBorder(vertices, connectedVertices, connectedVertexCounts, nakedVertexFlags, progress);
            }

            watch.Stop();
            // TotalMs covers table flattening, any GPU attempt and the CPU solve.
            report.TotalMs = watch.ElapsedMilliseconds;
            return new BorderDistanceResult { BorderRange = distance, Report = report };
        }

        private static bool IsPlausible(float[] distance, BoundingBox bounds, float averageEdgeLength)
        {
            if (distance == null)
                return false;

            // No vertex can be farther from the border than the path around the whole bounding box.
            float limit = bounds.IsValid ? (float)(bounds.Diagonal.Length * 4.0) + averageEdgeLength : float.MaxValue;
            // Example: a 10-unit diagonal and a 0.5 average edge length give a limit of 40.5; with
            // invalid bounds only NaN, infinite and negative values fail.
            foreach (float d in distance)
            {
                if (float.IsNaN(d) || float.IsInfinity(d) || d < 0f || d > limit)
                    return false;
            }
            return true;
        }

        private static ulong EdgeKey(int a, int b)
        {
            // The smaller index goes into the high 32 bits and the larger into the low 32, so (a,
            // b) and (b, a) give one key. Example: EdgeKey(5, 2) = (2 << 32) | 5.
            int lo = a < b ? a : b;
            uint hi = (uint)(a < b ? b : a);
            return ((ulong)(uint)lo << 32) | hi;
        }

        private static float Distance(NzVector3 a, NzVector3 b)
        {
            float dx = a.X - b.X;
            float dy = a.Y - b.Y;
            float dz = a.Z - b.Z;
            return (float)Math.Sqrt((dx * dx) + (dy * dy) + (dz * dz));
        }

        private static int[,] CreateFilled2D(int rows, int cols, int value)
        {
            var data = new int[rows, cols];
            // Rows are filled in parallel, each iteration writing only its own row.
            Parallel.For(0, rows, r =>
            {
                for (int c = 0; c < cols; c++)
                    data[r, c] = value;
            });
            return data;
        }
    }
}
