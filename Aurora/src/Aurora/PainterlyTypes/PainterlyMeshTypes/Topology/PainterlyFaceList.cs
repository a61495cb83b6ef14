/*
 * Builds a per-face vertex index table and a per-face neighbour table, keeps both on the host and
 * mirrors each into a 2D device buffer. Neighbours come from one of three routes: Rhino's face
 * adjacency when built from a Mesh, a caller-supplied table after a shape check, or a rebuild from
 * half-edges that falls back to matching shared vertex pairs when no half-edges are given. Each
 * neighbour row has three slots, with -1 where no neighbour was found. updateFaceData swaps in a
 * new face table and rebuilds adjacency by edge matching only.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Aurora.Utilities;
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Runtime.OpenCL;
using Rhino.Geometry;
using PainterlyExpansion.PainterlyTypes;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Topology
{
    public class PainterlyFaceList
    {
        /// <summary>
        /// One row per face holding vertex indices: three columns, or four from the Mesh
        /// constructor with TriangleFacesOnly false, where column 3 is -1 for a triangle.
        /// </summary>
        public int[,] hostFaces;
        /// <summary>
        /// One row per face with a neighbouring face index in each of three columns, -1 meaning no
        /// neighbour.
        /// </summary>
        public int[,] hostAdjacentFaces;

        public MemoryBuffer2D<int, Stride2D.DenseX> deviceFaces;
        public MemoryBuffer2D<int, Stride2D.DenseX> deviceAdjacentFaces;

        public PainterlyFaceList(Mesh m, Accelerator accelerator, bool TriangleFacesOnly = true)
        {
            if (m == null) throw new ArgumentNullException(nameof(m));

            Mesh workingMesh = m;
            // Quads are converted on a duplicate so the caller's mesh is left as it was; with
            // TriangleFacesOnly false the original mesh is read directly and quads keep their
            // fourth vertex.
            if (TriangleFacesOnly)
            {
                workingMesh = m.DuplicateMesh();
                if (workingMesh.Faces.QuadCount > 0)
                {
                    workingMesh.Faces.ConvertQuadsToTriangles();
                }
            }

            int faceCount = workingMesh.Faces.Count;
            int columns = TriangleFacesOnly ? 3 : 4;
            hostFaces = new int[faceCount, columns];

            // Each iteration writes only its own row, so the parallel writes never overlap.
            Parallel.For(0, faceCount, i =>
            {
                MeshFace f = workingMesh.Faces[i];
                hostFaces[i, 0] = f.A;
                hostFaces[i, 1] = f.B;
                hostFaces[i, 2] = f.C;
                if (!TriangleFacesOnly)
                {
                    hostFaces[i, 3] = f.IsQuad ? f.D : -1;
                }
            });

            deviceFaces = accelerator.Allocate2DDenseX(hostFaces);
            // Adjacency is built from workingMesh rather than m so its face indices match the
            // converted triangle list.
            hostAdjacentFaces = BuildAdjacentFaces(workingMesh);
            deviceAdjacentFaces = accelerator.Allocate2DDenseX(hostAdjacentFaces);
        }

        public PainterlyFaceList(int[,] faces, Accelerator accelerator)
            : this(faces, null, null, accelerator) { }

        public PainterlyFaceList(int[,] faces, HalfEdgeGPU[] halfEdges, Accelerator accelerator)
            : this(faces, halfEdges, null, accelerator) { }

        /// <summary>
        /// Uses a supplied adjacency table when given, otherwise rebuilds one from half-edges or
        /// faces, and logs upload and build times with a label naming which route was taken.
        /// </summary>
        public PainterlyFaceList(int[,] faces, HalfEdgeGPU[] halfEdges, int[,] adjacentFaces, Accelerator accelerator)
        {
            if (faces == null) throw new ArgumentNullException(nameof(faces));
            if (accelerator == null) throw new ArgumentNullException(nameof(accelerator));

            hostFaces = faces;

            Stopwatch faceUploadTimer = Stopwatch.StartNew();
            deviceFaces = accelerator.Allocate2DDenseX(faces);
            faceUploadTimer.Stop();

            string adjacencySource;
            Stopwatch adjacencyBuildTimer = Stopwatch.StartNew();
            if (adjacentFaces != null)
            {
                // Only the table's shape is checked; its neighbour values are taken as given.
                ValidateAdjacentFacesShape(faces, adjacentFaces);
                hostAdjacentFaces = adjacentFaces;
                adjacencySource = "PrebuiltFromBuildData";
            }
            else
            {
                hostAdjacentFaces = BuildAdjacentFaces(faces, halfEdges);
                adjacencySource = halfEdges != null && halfEdges.Length > 0 ? "RebuiltFromHalfEdges" : "RebuiltFromFaces";
            }
            adjacencyBuildTimer.Stop();

            Stopwatch adjacencyUploadTimer = Stopwatch.StartNew();
            deviceAdjacentFaces = accelerator.Allocate2DDenseX(hostAdjacentFaces);
            adjacencyUploadTimer.Stop();

            ResetDebugLog.Write(
                "PainterlyFaceList",
                "Build | FaceUpload=" + faceUploadTimer.ElapsedMilliseconds +
                "ms | AdjacencyBuild=" + adjacencyBuildTimer.ElapsedMilliseconds +
                "ms | AdjacencyUpload=" + adjacencyUploadTimer.ElapsedMilliseconds +
                "ms | Source=" + adjacencySource);
        }

        /// <summary>
        /// Old device buffers are disposed before the new ones are allocated. Half-edges are not
        /// used here, so adjacency is always rebuilt by edge matching on the first three columns of
        /// faces.
        /// </summary>
        public void updateFaceData(int[,] faces, Accelerator accelerator)
        {
            deviceFaces.Dispose();
            if (deviceAdjacentFaces != null)
            {
                deviceAdjacentFaces.Dispose();
            }

            deviceFaces = accelerator.Allocate2DDenseX(faces);
            hostFaces = faces;
            hostAdjacentFaces = BuildAdjacentFaces(faces);
            deviceAdjacentFaces = accelerator.Allocate2DDenseX(hostAdjacentFaces);
        }

        public void Dispose()
        {
            deviceFaces.Dispose();
            if (deviceAdjacentFaces != null)
            {
                deviceAdjacentFaces.Dispose();
            }
        }

        /// <summary>
        /// Copies up to three neighbours per face in the order Rhino's AdjacentFaces returns them;
        /// any beyond three are dropped, and columns are not tied to particular edges of the face.
        /// </summary>
        private static int[,] BuildAdjacentFaces(Mesh mesh)
        {
            int faceCount = mesh.Faces.Count;
            int[,] adjacent = CreateFilled2D(faceCount, 3, -1);

            Parallel.For(0, faceCount, i =>
            {
                int[] neighbors = mesh.Faces.AdjacentFaces(i);
                int count = Math.Min(3, neighbors.Length);
                for (int n = 0; n < count; n++)
                {
                    adjacent[i, n] = neighbors[n];
                }
            });

            return adjacent;
        }

        /// <summary>
        /// Each face contributes three undirected edge records; sorting groups equal edges so one
        /// pass links faces that share them. Example: face 0 = (0,1,2) and face 1 = (2,1,3) both
        /// yield the key for edge 1-2, as local edge 1 of face 0 and local edge 0 of face 1, so
        /// adjacent[0,1] = 1 and adjacent[1,0] = 0.
        /// </summary>
        private static int[,] BuildAdjacentFaces(int[,] faces)
        {
            int faceCount = faces.GetLength(0);
            int[,] adjacent = CreateFilled2D(faceCount, 3, -1);
            if (faceCount <= 0)
            {
                return adjacent;
            }

            FaceEdgeRecord[] records = new FaceEdgeRecord[faceCount * 3];
            for (int face = 0; face < faceCount; face++)
            {
                int v0 = faces[face, 0];
                int v1 = faces[face, 1];
                int v2 = faces[face, 2];

                int baseIndex = face * 3;
                // Local edge 0 is v0-v1, 1 is v1-v2, 2 is v2-v0, so column n of a row refers to
                // that edge.
                records[baseIndex + 0] = new FaceEdgeRecord { Key = MakeUndirectedEdgeKey(v0, v1), Face = face, LocalEdge = 0 };
                records[baseIndex + 1] = new FaceEdgeRecord { Key = MakeUndirectedEdgeKey(v1, v2), Face = face, LocalEdge = 1 };
                records[baseIndex + 2] = new FaceEdgeRecord { Key = MakeUndirectedEdgeKey(v2, v0), Face = face, LocalEdge = 2 };
            }

            // Sorting puts identical keys next to each other, which is what lets the scan below
            // find each shared edge in one linear pass.
            Array.Sort(records, (x, y) => x.Key.CompareTo(y.Key));

            int cursor = 0;
            while (cursor < records.Length)
            {
                int groupStart = cursor;
                ulong key = records[cursor].Key;
                while (cursor < records.Length && records[cursor].Key == key)
                {
                    cursor++;
                }

                int groupCount = cursor - groupStart;
                // A group of one is a boundary edge and leaves -1 in place. In a group of three or
                // more only the first two records after sorting are linked and the others stay -1;
                // Array.Sort is not stable, so input order does not decide which two.
                if (groupCount >= 2)
                {
                    FaceEdgeRecord first = records[groupStart];
                    FaceEdgeRecord second = records[groupStart + 1];
                    adjacent[first.Face, first.LocalEdge] = second.Face;
                    adjacent[second.Face, second.LocalEdge] = first.Face;
                }
            }

            return adjacent;
        }

        /// <summary>
        /// Half-edge route: finds one half-edge per face, walks its next chain for three edges, and
        /// reads each edge's twin to get the face across it. Falls back to edge matching when there
        /// are no faces or no half-edges.
        /// </summary>
        private static int[,] BuildAdjacentFaces(int[,] faces, HalfEdgeGPU[] halfEdges)
        {
            int faceCount = faces.GetLength(0);
            int[,] adjacent = CreateFilled2D(faceCount, 3, -1);
            if (faceCount <= 0 || halfEdges == null || halfEdges.Length == 0)
            {
                return BuildAdjacentFaces(faces);
            }

            int[] firstHalfEdge = new int[faceCount];
            // -1 is the unclaimed marker the CompareExchange below tests against.
            Parallel.For(0, faceCount, i => firstHalfEdge[i] = -1);

            Parallel.For(0, halfEdges.Length, h =>
            {
                int face = halfEdges[h].AdjacentFace;
                if (face >= 0 && face < faceCount)
                {
                    // Only the first thread to store for a face wins, so any of the face's
                    // half-edges may become its start and its edge lands in column 0.
                    Interlocked.CompareExchange(ref firstHalfEdge[face], h, -1);
                }
            });

            Parallel.For(0, faceCount, face =>
            {
                int h0 = firstHalfEdge[face];
                if (h0 < 0 || h0 >= halfEdges.Length) return;

                int h1 = halfEdges[h0].NextHalfEdge;
                // h2 becomes -1 when h1 is out of range, and ReadPairAdjacentFace then returns -1
                // for that slot.
                int h2 = h1 >= 0 && h1 < halfEdges.Length ? halfEdges[h1].NextHalfEdge : -1;

                adjacent[face, 0] = ReadPairAdjacentFace(halfEdges, h0);
                adjacent[face, 1] = ReadPairAdjacentFace(halfEdges, h1);
                adjacent[face, 2] = ReadPairAdjacentFace(halfEdges, h2);
            });

            return adjacent;
        }

        private static int ReadPairAdjacentFace(HalfEdgeGPU[] halfEdges, int halfEdgeIndex)
        {
            if (halfEdges == null || halfEdgeIndex < 0 || halfEdgeIndex >= halfEdges.Length)
            {
                return -1;
            }

            // The twin of a half-edge is taken to be at index ^ 1, so pairs sit in even/odd slots:
            // 6 pairs with 7 and 7 with 6.
            int pair = halfEdgeIndex ^ 1;
            if (pair < 0 || pair >= halfEdges.Length)
            {
                return -1;
            }

            return halfEdges[pair].AdjacentFace;
        }

        private struct FaceEdgeRecord
        {
            public ulong Key;
            public int Face;
            public int LocalEdge;
        }

        /// <summary>
        /// Packs the smaller index into the high 32 bits and the larger into the low 32, so (5,2)
        /// and (2,5) both give (2 &lt;&lt; 32) | 5 and an edge matches whichever way a face winds
        /// it.
        /// </summary>
        private static ulong MakeUndirectedEdgeKey(int a, int b)
        {
            int lo = Math.Min(a, b);
            uint hi = (uint)Math.Max(a, b);
            return ((ulong)(uint)lo << 32) | hi;
        }

        private static void ValidateAdjacentFacesShape(int[,] faces, int[,] adjacentFaces)
        {
            if (faces == null) throw new ArgumentNullException(nameof(faces));
            if (adjacentFaces == null) throw new ArgumentNullException(nameof(adjacentFaces));
            // Row counts must be equal and at least three columns are required; extra columns are
            // accepted.
            if (adjacentFaces.GetLength(0) != faces.GetLength(0) || adjacentFaces.GetLength(1) < 3)
            {
                throw new InvalidOperationException("Prebuilt adjacent-face table shape does not match face table shape.");
            }
        }

        /// <summary>
        /// Used with -1 so every slot reads as no neighbour until a route fills it.
        /// </summary>
        private static int[,] CreateFilled2D(int rows, int cols, int value)
        {
            int[,] data = new int[rows, cols];
            Parallel.For(0, rows, r =>
            {
                for (int c = 0; c < cols; c++)
                {
                    data[r, c] = value;
                }
            });
            return data;
        }
    }
}
