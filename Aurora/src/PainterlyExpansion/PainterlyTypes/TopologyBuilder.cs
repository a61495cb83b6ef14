/*
 * Builds fixed-width integer tables from a Rhino mesh: the three vertex indices of each face, the
 * faces around each vertex, the faces across each face edge, and the vertices connected to each
 * vertex. Every table is filled with Parallel.For, one row per face or vertex, so parallel writes
 * never touch the same row. Rows with fewer entries than their width are padded with -1, and a
 * separate count array records how many entries each row holds. Face adjacency from a mesh is
 * found by sorting undirected edge keys so that faces sharing an edge end up side by side.
 * VertexTopology can rebuild its tables for a changed mesh through UpdateTopology.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rhino.Geometry;
using Rhino.UI;
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Algorithms;
using ILGPU.Algorithms.Random;

namespace PainterlyExpansion.PainterlyTypes
{
    // Each face has 3 indices that correspond to the vertices that make up the face
    public struct FaceVertices
    {
        public int[,] FaceVerts; // int[faceCount][3]
        public int FaceCount;

        public FaceVertices(Mesh mesh)
        {
            int[,] _FaceVerts = new int[mesh.Faces.Count, 3];
            Parallel.For(0, mesh.Faces.Count, i =>
            {
                // Only the first three entries of the returned array are copied, so each row
                // describes a triangle.
                int[] vertexIndexArray = mesh.Faces.GetTopologicalVertices(i);
                for (int j = 0; j < 3; j++)
                {
                    _FaceVerts[i, j] = vertexIndexArray[j];
                }
            });
            FaceVerts = _FaceVerts;
            FaceCount = mesh.Faces.Count;
        }

    }

    public struct VertexFaceTopology
    {
        public int[,] FaceVertices;
        /// <summary>
        /// Number of faces touching each vertex, indexed like the rows of FaceVertices.
        /// </summary>
        public int[] FaceCount;

        public VertexFaceTopology(Mesh mesh)
        {
            // The struct constructor passes its own fields as out arguments, which assigns both
            // fields before the constructor returns.
            ProcessVertexFaces(mesh, out FaceVertices, out FaceCount);
            
        }

        public static void ProcessVertexFaces(Mesh mesh,
                              out int[,] _VertFaces,
                              out int[] _FaceCount)
        {
            // Rows hold at most 16 faces; FaceCount keeps the full n, which can exceed 16 while
            // the row stores only the first 16.
            int[,] VertFaces = new int[mesh.Vertices.Count, 16];
            int[] FaceCount = new int[mesh.Vertices.Count];

            Parallel.For(0, mesh.Vertices.Count, i =>
            {
                int[] vf = mesh.Vertices.GetVertexFaces(i);
                int n = vf.Length;

                // store count
                FaceCount[i] = n;

                // fill row: first n entries = actual faces, rest = -1
                for (int k = 0; k < 16; k++)
                {
                    if (k < n) VertFaces[i, k] = vf[k];
                    else VertFaces[i, k] = -1;
                }
            });

            _VertFaces = VertFaces;
            _FaceCount = FaceCount;

        }

    }

    public struct AdjacentFaceTopology
    {
        public int[,] AdjacentFaces; // int[faceCount][3]  -1 if no adjacent face
        public int[] Count;

        /// <summary>
        /// Takes the neighbour across each of the three edges as three separate arrays; a face
        /// index beyond an array's length reads as -1, and Count is the number of non-negative
        /// entries, e.g. neighbours (5, -1, 9) give a count of 2.
        /// </summary>
        public AdjacentFaceTopology(int[] adjFace0, int[] adjFace1, int[] adjFace2, int faceCount)
        {
            if (adjFace0 == null) throw new ArgumentNullException(nameof(adjFace0));
            if (adjFace1 == null) throw new ArgumentNullException(nameof(adjFace1));
            if (adjFace2 == null) throw new ArgumentNullException(nameof(adjFace2));

            int[,] _AdjacentFaces = new int[faceCount, 3];
            int[] _Count = new int[faceCount];

            Parallel.For(0, faceCount, f =>
            {
                int a0 = f < adjFace0.Length ? adjFace0[f] : -1;
                int a1 = f < adjFace1.Length ? adjFace1[f] : -1;
                int a2 = f < adjFace2.Length ? adjFace2[f] : -1;

                _AdjacentFaces[f, 0] = a0;
                _AdjacentFaces[f, 1] = a1;
                _AdjacentFaces[f, 2] = a2;

                _Count[f] = (a0 >= 0 ? 1 : 0) + (a1 >= 0 ? 1 : 0) + (a2 >= 0 ? 1 : 0);
            });

            AdjacentFaces = _AdjacentFaces;
            Count = _Count;
        }

        public AdjacentFaceTopology(Mesh mesh)
        {
            int faceCount = mesh.Faces.Count;

            int[,] _AdjacentFaces = new int[faceCount, 3];
            int[] _Count = new int[faceCount];

            // Pre-fill with -1 so any slot that is never matched below stays marked as having no
            // neighbour.
            Parallel.For(0, faceCount, i =>
            {
                _AdjacentFaces[i, 0] = -1;
                _AdjacentFaces[i, 1] = -1;
                _AdjacentFaces[i, 2] = -1;
            });

            // Build radial adjacency directly from undirected mesh edges. Each edge stores its owner face
            // and owning local slot. Sorting by key groups the edge's owner records together.
            if (faceCount > 0)
            {
                // Each face owns records f*3 to f*3+2, so the parallel fill below needs no
                // locking.
                int edgeCount = faceCount * 3;
                ulong[] edgeKeys = new ulong[edgeCount];
                int[] edgeFaces = new int[edgeCount];
                // The slot number is also the column in _AdjacentFaces, so edge A-B's neighbour
                // lands in column 0, B-C in column 1 and C-A in column 2.
                byte[] edgeSlots = new byte[edgeCount]; // 0 => AB, 1 => BC, 2 => CA

                Parallel.For(0, faceCount, f =>
                {
                    MeshFace face = mesh.Faces[f];
                    int a = face.A;
                    int b = face.B;
                    int c = face.C;

                    int rec = f * 3;

                    edgeKeys[rec + 0] = MakeEdgeKey(a, b);
                    edgeFaces[rec + 0] = f;
                    edgeSlots[rec + 0] = 0;

                    edgeKeys[rec + 1] = MakeEdgeKey(b, c);
                    edgeFaces[rec + 1] = f;
                    edgeSlots[rec + 1] = 1;

                    edgeKeys[rec + 2] = MakeEdgeKey(c, a);
                    edgeFaces[rec + 2] = f;
                    edgeSlots[rec + 2] = 2;
                });

                // Sorting record indices by key places every record of the same undirected edge
                // next to the others.
                int[] sortedRecords = Enumerable.Range(0, edgeCount)
                                                .AsParallel()
                                                .OrderBy(i => edgeKeys[i])
                                                .ToArray();

                // i is the first record of a run of equal keys; the inner loop stops j at the
                // first record with a different key, and the run's length is j - i.
                for (int i = 0; i < edgeCount;)
                {
                    ulong key = edgeKeys[sortedRecords[i]];
                    int j = i + 1;
                    while (j < edgeCount && edgeKeys[sortedRecords[j]] == key)
                        j++;

                    // Groups with two or more owner records link their first two faces.
                    // Single records are boundary edges and keep -1.
                    if (j - i >= 2)
                    {
                        int r0 = sortedRecords[i];
                        int r1 = sortedRecords[i + 1];

                        int f0 = edgeFaces[r0];
                        int s0 = edgeSlots[r0];
                        int f1 = edgeFaces[r1];
                        int s1 = edgeSlots[r1];

                        // Example: face 4 holds edge 7-9 in slot 1 and face 8 holds edge 9-7 in
                        // slot 2; both give the same key, so [4,1] becomes 8 and [8,2] becomes 4.
                        // This loop runs sequentially, so no two groups write at the same time.
                        _AdjacentFaces[f0, s0] = f1;
                        _AdjacentFaces[f1, s1] = f0;
                    }

                    i = j;
                }
            }

            // Counts are taken only after all pairs are linked, because a face's slots can be set
            // while other faces' groups are processed.
            Parallel.For(0, faceCount, f =>
            {
                int c = 0;
                for (int e = 0; e < 3; e++)
                {
                    if (_AdjacentFaces[f, e] >= 0)
                        c++;
                }
                _Count[f] = c;
            });

            AdjacentFaces = _AdjacentFaces;
            Count = _Count;
        }

        /// <summary>
        /// Puts the smaller index in the high 32 bits and the larger in the low 32 bits, so (a,b)
        /// and (b,a) give the same key; for example (7,3) and (3,7) both give 3 &lt;&lt; 32 | 7.
        /// </summary>
        private static ulong MakeEdgeKey(int a, int b)
        {
            int lo = a < b ? a : b;
            uint hi = (uint)(a < b ? b : a);
            return ((ulong)(uint)lo << 32) | hi;
        }

        /// <summary>
        /// Copies up to three columns from a table of any width: missing columns become -1, columns
        /// beyond the third are ignored, and Count counts non-negative values.
        /// </summary>
        public AdjacentFaceTopology(int[,] adjacentFaces)
        {
            if (adjacentFaces == null) throw new ArgumentNullException(nameof(adjacentFaces));
            int faceCount = adjacentFaces.GetLength(0);
            int width = adjacentFaces.GetLength(1);

            int[,] _AdjacentFaces = new int[faceCount, 3];
            int[] _Count = new int[faceCount];

            Parallel.For(0, faceCount, i =>
            {
                int cnt = 0;
                for (int j = 0; j < 3; j++)
                {
                    int val = j < width ? adjacentFaces[i, j] : -1;
                    _AdjacentFaces[i, j] = val;
                    if (val >= 0) cnt++;
                }
                _Count[i] = cnt;
            });

            AdjacentFaces = _AdjacentFaces;
            Count = _Count;
        }
    }

    public struct VertexTopology
    {
        public int[,] ConnectedVertices;
        public int[] Count;
        /// <summary>
        /// Vertex count of the mesh this topology was built from in the constructor.
        /// </summary>
        public int prevVertexCount;

        public VertexTopology(Mesh mesh)
        {
            // Same 16-wide layout as the vertex-face table: Count keeps the true neighbour count
            // even when only the first 16 neighbours fit in the row.
            int[,] _ConnectedVertices = new int[mesh.Vertices.Count, 16];
            int[] _Count = new int[mesh.Vertices.Count];

            int meshVertexCount = mesh.Vertices.Count;

            Parallel.For(0, mesh.Vertices.Count, i =>
            {
                int[] vertexArray = mesh.Vertices.GetConnectedVertices(i);
                int n = vertexArray.Length;

                // store count
                _Count[i] = n;

                // fill row: first n entries = actual vertices, rest = -1
                for (int k = 0; k < 16; k++)
                {
                    if (k < n) _ConnectedVertices[i, k] = vertexArray[k];
                    else _ConnectedVertices[i, k] = -1;
                }
            });

            ConnectedVertices = _ConnectedVertices;
            Count = _Count;
            prevVertexCount = meshVertexCount;
        }

        /// <summary>
        /// Allocates tables sized to pMesh and copies the stored rows into them, which requires
        /// pMesh to have at least as many vertices as the stored table; a smaller mesh would write
        /// past the end of the new arrays.
        /// </summary>
        public void UpdateTopology(Mesh pMesh)
        {
            int[,] tempVertTopo = new int[pMesh.Vertices.Count, 16];
            int[,] vertTopo = this.ConnectedVertices;
            int[] tempVertTopoCount = new int[pMesh.Vertices.Count];
            int[] vertTopoCount = this.Count;
            int knownVertexCount = vertTopo.GetLength(0);

            // Copy and resize arrays
            // this just goes through and copies the first part of the array (the part that we have the topology for already)
            Parallel.For(0, knownVertexCount, i =>
            {
                for (int j = 0; j < 16; j++)
                {
                    tempVertTopo[i, j] = vertTopo[i, j];
                }
                tempVertTopoCount[i] = vertTopoCount[i];
            });


            // This loop covers every vertex of pMesh, so every row, the copied ones included, is
            // recomputed from the current mesh.
            Parallel.For(0, pMesh.Vertices.Count, i =>
            {
                int[] vertArray = pMesh.Vertices.GetConnectedVertices(i);
                int n = vertArray.Length;

                // store count
                tempVertTopoCount[i] = n;

                // fill row: first n entries = actual vertices, rest = -1
                for (int k = 0; k < 16; k++)
                {
                    if (k < n) tempVertTopo[i, k] = vertArray[k];
                    else tempVertTopo[i, k] = -1;
                }
            });

            // Assigns through this, so the new tables persist only when the method is called on a
            // variable; calling it on a copy of the struct leaves the original unchanged.
            this.ConnectedVertices = tempVertTopo;
            this.Count = tempVertTopoCount;
        }


    }




}
