using System;
using System.Collections.Generic;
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
    public struct EdgeTopology
    {
        public static void ConstructEdgeTopology(ref int[,] topoFaces, ref int[,] topoVerts, Mesh mesh)
        {
            int faceCount = mesh.Faces.Count;
            if (faceCount <= 0)
            {
                topoFaces = new int[0, 2];
                topoVerts = new int[0, 2];
                return;
            }

            // 3 edges per triangle. We use SoA layout for cache-friendly sorting/dedupe.
            int edgeCount = faceCount * 3;
            ulong[] edgeKeys = new ulong[edgeCount];
            int[] edgeFaces = new int[edgeCount];         // owner face index
            byte[] edgeSlots = new byte[edgeCount];        // 0 => (A,B), 1 => (B,C), 2 => (C,A)

            // Fill edge records in parallel. Each face writes to its own 3-record block: [f*3, f*3+1, f*3+2].
            Parallel.For(0, faceCount, f =>
            {
                MeshFace face = mesh.Faces[f];
                int a = face.A;
                int b = face.B;
                int c = face.C;

                int baseIdx = f * 3;

                edgeKeys[baseIdx + 0] = EdgeKey(a, b);
                edgeFaces[baseIdx + 0] = f;
                edgeSlots[baseIdx + 0] = 0;

                edgeKeys[baseIdx + 1] = EdgeKey(b, c);
                edgeFaces[baseIdx + 1] = f;
                edgeSlots[baseIdx + 1] = 1;

                edgeKeys[baseIdx + 2] = EdgeKey(c, a);
                edgeFaces[baseIdx + 2] = f;
                edgeSlots[baseIdx + 2] = 2;
            });

            // Sort record indices by edge key so that records of the same edge sit next to each other.
            int[] sortedRecords = Enumerable.Range(0, edgeCount)
                                            .AsParallel()
                                            .OrderBy(i => edgeKeys[i])
                                            .ToArray();

            // First pass: count unique edges.
            // This avoids List<int[]> / Add(new int[2]) heap allocation jitter later.
            int topoCount = 0;
            for (int i = 0; i < edgeCount; )
            {
                ulong key = edgeKeys[sortedRecords[i]];
                int j = i + 1;
                while (j < edgeCount && edgeKeys[sortedRecords[j]] == key)
                    j++;

                topoCount++;
                i = j;
            }

            int[,] topoFaceArray = new int[topoCount, 2];
            int[,] topoVertArray = new int[topoCount, 2];
            int writeIndex = 0;

            for (int i = 0; i < edgeCount; )
            {
                ulong key = edgeKeys[sortedRecords[i]];
                int j = i + 1;
                while (j < edgeCount && edgeKeys[sortedRecords[j]] == key)
                    j++;

                int groupCount = j - i;
                if (groupCount == 2)
                {
                    // The vertex order is taken from the first record of the pair.
                    // (Record idx stored face + slot, so we can derive canonical vertex order.)
                    int recordFirst = sortedRecords[i];
                    int recordSecond = sortedRecords[i + 1];

                    int faceFirst = edgeFaces[recordFirst];
                    byte slotFirst = edgeSlots[recordFirst];

                    int faceSecond = edgeFaces[recordSecond];
                    byte slotSecond = edgeSlots[recordSecond];

                    MeshFace fFirst = mesh.Faces[faceFirst];
                    int wFirstA = slotFirst == 0 ? fFirst.A : (slotFirst == 1 ? fFirst.B : fFirst.C);
                    int wFirstB = slotFirst == 0 ? fFirst.B : (slotFirst == 1 ? fFirst.C : fFirst.A);

                    topoFaceArray[writeIndex, 0] = faceFirst;
                    topoFaceArray[writeIndex, 1] = faceSecond;
                    topoVertArray[writeIndex, 0] = wFirstA;
                    topoVertArray[writeIndex, 1] = wFirstB;
                    writeIndex++;
                }
                else
                {
                    // Boundary or non-manifold edge: keep the vertices, mark the faces with -1.
                    int recordFirst = sortedRecords[i];
                    int faceFirst = edgeFaces[recordFirst];
                    byte slotFirst = edgeSlots[recordFirst];
                    MeshFace fFirst = mesh.Faces[faceFirst];
                    int wA = slotFirst == 0 ? fFirst.A : (slotFirst == 1 ? fFirst.B : fFirst.C);
                    int wB = slotFirst == 0 ? fFirst.B : (slotFirst == 1 ? fFirst.C : fFirst.A);

                    topoFaceArray[writeIndex, 0] = -1;
                    topoFaceArray[writeIndex, 1] = -1;
                    topoVertArray[writeIndex, 0] = wA;
                    topoVertArray[writeIndex, 1] = wB;
                    writeIndex++;
                }

                i = j;
            }

            topoFaces = topoFaceArray;
            topoVerts = topoVertArray;
        }

        private static ulong EdgeKey(int a, int b)
        {
            int lo = a < b ? a : b;
            uint hi = (uint)(a < b ? b : a);
            return ((ulong)(uint)lo << 32) | hi;
        }

        /// <summary>
        /// using a half edge topology, generate an edge topology for use on the GPU
        /// 
        /// Each edge is defined by 2 half edges, each half edge has a start vertex and an adjacent face
        /// We want an edge to store 2 vertices and 2 faces
        /// if an edge lacks an adjacent face it is a boundary edge and we will store -1
        /// </summary>
        public static void ConstructEdgeTopology(ref int[,] topoFaces, ref int[,] topoVerts, HalfEdgeGPU[] halfEdges)
        {
            if (halfEdges == null) throw new ArgumentNullException(nameof(halfEdges));

            int pairCount = halfEdges.Length / 2;

            // Arrays expected by the rest of the codebase:
            // topoVerts[i,0] = start vertex of the first (even indexed) half-edge
            // topoVerts[i,1] = start vertex of the second (odd indexed) half-edge
            // topoFaces[i,0] = adjacent face of first half-edge
            // topoFaces[i,1] = adjacent face of second half-edge
            int[,] _topoFaces = new int[pairCount, 2];
            int[,] _topoVerts = new int[pairCount, 2];

            Parallel.For(0, pairCount, i =>
            {
                int firstIndex = i * 2;
                int secondIndex = firstIndex + 1;

                if (secondIndex >= halfEdges.Length)
                {
                    // Defensive fallback for unpaired data — mark as boundary.
                    _topoFaces[i, 0] = -1;
                    _topoFaces[i, 1] = -1;
                    _topoVerts[i, 0] = -1;
                    _topoVerts[i, 1] = -1;
                    return;
                }

                var first = halfEdges[firstIndex];
                var second = halfEdges[secondIndex];

                // Use each half-edge's StartVertex as the vertex belonging to the pair.
                _topoVerts[i, 0] = first.StartVertex;
                _topoVerts[i, 1] = second.StartVertex;

                // Only record faces if both half-edges reference a valid adjacent face.
                if (first.AdjacentFace >= 0 && second.AdjacentFace >= 0)
                {
                    _topoFaces[i, 0] = first.AdjacentFace;
                    _topoFaces[i, 1] = second.AdjacentFace;
                }
                else
                {
                    // Boundary edge -> mark with -1 to indicate no associated face.
                    _topoFaces[i, 0] = -1;
                    _topoFaces[i, 1] = -1;
                }
            });

            topoFaces = _topoFaces;
            topoVerts = _topoVerts;
        }

        public static List<int> GetActiveEdges(int[,] topoVerts, List<float> activeRange, List<int> searchList, int edgeCount, int vertCount)
        {
            int numThreads = 32;
            List<int>[] localFaceBuckets = new List<int>[numThreads];

            for (int i = 0; i < numThreads; i++)
            {
                localFaceBuckets[i] = new List<int>();
            }


            Parallel.For(0, numThreads, t =>
            {
                int start = t * edgeCount / numThreads;
                int end = (t + 1) * edgeCount / numThreads;
                List<int> localBucket = localFaceBuckets[t];

                for (int f = start; f < end; f++)
                {
                    if (activeRange[topoVerts[f, 0]] > 0f || activeRange[topoVerts[f, 1]] > 0f)
                    {
                        localBucket.Add(f);
                    }
                }
            });

            List<int> activeEdges = new List<int>();
            for (int i = 0; i < numThreads; i++)
            {
                activeEdges.AddRange(localFaceBuckets[i]);
            }

            return activeEdges;


        }
    }
}
