/*
 * Computes a unit normal for each triangle on the host from its three vertex positions, in
 * parallel, and mirrors the result into a device buffer. Alongside the normals it keeps a zeroed
 * per-face int flag buffer, a per-face active index buffer and a single-int active count buffer.
 * calculateFaceNormals builds the normals and hands them to updateFaceNormalData, which replaces
 * the normals and flags buffers. Two static helpers do the same face computation from raw arrays
 * and derive vertex normals by averaging incident face normals. Dispose frees all four device
 * buffers.
 */
using System;

using ILGPU;
using ILGPU.Runtime;

using PainterlyExpansion.PainterlyTypes;

using System.Threading.Tasks;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Topology
{
    public class FaceNormals
    {
        public Vector3[] hostFaceNormals;
        public int[]? hostFaceFlags;
        public MemoryBuffer1D<Vector3, Stride1D.Dense> deviceFaceNormals;
        public MemoryBuffer1D<int, Stride1D.Dense>? deviceFaceFlags;
        /// <summary>
        /// Sized to the face count so every face could be listed as active; the count buffer holds
        /// one int.
        /// </summary>
        public MemoryBuffer1D<int, Stride1D.Dense>? deviceActiveFaceIndices;
        public MemoryBuffer1D<int, Stride1D.Dense>? deviceActiveFaceCount;
        public int[]? hostActiveFaces;
        public FaceNormals(int FaceCount, Accelerator accelerator)
        {
            int n = FaceCount;
            hostFaceFlags = new int[n];
            // The flags start as all zeros, and that zeroed array is what gets uploaded.
            deviceFaceFlags = accelerator.Allocate1D(hostFaceFlags);
            hostFaceNormals = new Vector3[n];
            deviceFaceNormals = accelerator.Allocate1D(hostFaceNormals);
            deviceActiveFaceIndices = accelerator.Allocate1D<int>(n);
            deviceActiveFaceCount = accelerator.Allocate1D<int>(1);
        }
        public FaceNormals(Vector3[] faceNormals, Accelerator accelerator)
        {
            hostFaceFlags = new int[faceNormals.Length];
            deviceFaceFlags = accelerator.Allocate1D(hostFaceFlags);
            // Stores the caller's array reference, so host normals and the caller's array are the
            // same object.
            hostFaceNormals = faceNormals;
            deviceFaceNormals = accelerator.Allocate1D(faceNormals);
            deviceActiveFaceIndices = accelerator.Allocate1D<int>(faceNormals.Length);
            deviceActiveFaceCount = accelerator.Allocate1D<int>(1);
        }
        /// <summary>
        /// Only the normals and flags buffers are replaced here, each sized to the new face count,
        /// and the flags are reset to zero.
        /// </summary>
        public void updateFaceNormalData(Vector3[] faceNormals, Accelerator accelerator)
        {
            deviceFaceNormals.Dispose();
            deviceFaceFlags.Dispose();
            hostFaceFlags = new int[faceNormals.Length];
            deviceFaceFlags = accelerator.Allocate1D(hostFaceFlags);
            deviceFaceNormals = accelerator.Allocate1D(faceNormals);
            hostFaceNormals = faceNormals;
        }
        public void calculateFaceNormals(PainterlyVertexList vertexList, PainterlyFaceList faceList, Accelerator accelerator)
        {
            // This local shadows the field; the field is set only when updateFaceNormalData runs
            // at the end.
            var hostFaceNormals = new Vector3[faceList.hostFaces.GetLength(0)];
            // Each iteration writes only its own index, so the parallel writes do not overlap.
            Parallel.For(0, faceList.hostFaces.GetLength(0), i =>
            {
                var index0 = faceList.hostFaces[i, 0];
                var index1 = faceList.hostFaces[i, 1];
                var index2 = faceList.hostFaces[i, 2];
                var v0 = vertexList.hostVertices[index0];
                var v1 = vertexList.hostVertices[index1];
                var v2 = vertexList.hostVertices[index2];
                var edge1 = v1 - v0;
                var edge2 = v2 - v0;
                // The cross product direction follows winding order: v0=(0,0,0), v1=(1,0,0),
                // v2=(0,1,0) gives edge1×edge2=(0,0,1).
                var faceNormal = Vector3.Cross(edge1, edge2);
                faceNormal = Vector3.Normalize(faceNormal);
                hostFaceNormals[i] = faceNormal;
            });
            updateFaceNormalData(hostFaceNormals, accelerator);
        }
        static Vector3[] ComputeFaceNormalsHost(
            Vector3[] verts,
            int[,] faces)
        {
            int F = faces.GetLength(0);
            var faceNormals = new Vector3[F];

            Parallel.For(0, F, i =>
            {
                var v0 = verts[faces[i, 0]];
                var v1 = verts[faces[i, 1]];
                var v2 = verts[faces[i, 2]];
                var n = Vector3.Cross(v1 - v0, v2 - v0);
                faceNormals[i] = Vector3.Normalize(n);
            });
            return faceNormals;
        }

        /// <summary>
        /// Averages, for each vertex, the normals of the faces listed for it in the vertex-face
        /// topology; vTopo is not read.
        /// </summary>
        static Vector3[] ComputeVertexNormalsHost(
            VertexTopology vTopo,
            VertexFaceTopology vfTopo,
            Vector3[] faceNormals,
            int vertexCount)
        {
            var vertexNormals = new Vector3[vertexCount];
            Parallel.For(0, vertexCount, i =>
            {
                var faceCount = vfTopo.FaceCount[i];
                // A vertex with no faces gets +Z as a default so every entry holds a unit vector.
                if (faceCount <= 0)
                {
                    vertexNormals[i] = new Vector3(0, 0, 1);
                    return;
                }

                var sum = new Vector3();
                for (int j = 0; j < faceCount; j++)
                {
                    // Entries in FaceVertices are used as face indices; negative entries are
                    // skipped.
                    int fid = vfTopo.FaceVertices[i, j];
                    if (fid < 0) continue;
                    sum += faceNormals[fid];
                }
                // Normalize follows, so the division only scales: (0,0,1) and (1,0,0) sum to
                // (1,0,1), halve to (0.5,0,0.5), then normalize to about (0.707,0,0.707).
                sum /= faceCount;
                vertexNormals[i] = Vector3.Normalize(sum);
            });
            return vertexNormals;
        }
        public void Dispose()
        {
            deviceFaceNormals.Dispose();
            deviceFaceFlags.Dispose();
            deviceActiveFaceIndices.Dispose();
            deviceActiveFaceCount.Dispose();
        }
    }
}
