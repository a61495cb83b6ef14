/*
 * Keeps a unit normal per vertex on the host and device, plus a zeroed per-vertex int flag buffer.
 * calculateVertexNormals averages the face normals already held in a FaceNormals instance over
 * each vertex's incident faces, taken from the vertex list's vertex-face topology, then hands the
 * result to updateVertexNormalData, which replaces both device buffers. The FaceNormals argument
 * must already hold normals for the same face indexing, since its host array is read directly.
 */
using System;

using ILGPU;
using ILGPU.Runtime;

using PainterlyExpansion.PainterlyTypes;

using System.Threading.Tasks;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Topology
{
    public class Normals
    {
        public Vector3[] hostVertexNormals;
        public int[]? hostVertexNormalFlags;
        public MemoryBuffer1D<Vector3, Stride1D.Dense> deviceVertexNormals;
        public MemoryBuffer1D<int, Stride1D.Dense>? deviceVertexNormalFlags;
        public Normals(int VertexCount, Accelerator accelerator)
        {
            int n = VertexCount;
            hostVertexNormalFlags = new int[n];
            deviceVertexNormalFlags = accelerator.Allocate1D(hostVertexNormalFlags);
            hostVertexNormals = new Vector3[n];
            deviceVertexNormals = accelerator.Allocate1D(hostVertexNormals);
        }
        public Normals(Vector3[] vertexNormals, Accelerator accelerator)
        {
            hostVertexNormalFlags = new int[vertexNormals.Length];
            deviceVertexNormalFlags = accelerator.Allocate1D(hostVertexNormalFlags);
            // Stores the caller's array reference rather than a copy.
            hostVertexNormals = vertexNormals;
            deviceVertexNormals = accelerator.Allocate1D(vertexNormals);
        }
        /// <summary>
        /// Both device buffers are freed and reallocated at the new length, and the flags restart
        /// at zero.
        /// </summary>
        public void updateVertexNormalData(Vector3[] vertexNormals, Accelerator accelerator)
        {
            deviceVertexNormals.Dispose();
            deviceVertexNormalFlags.Dispose();
            deviceVertexNormals = accelerator.Allocate1D(vertexNormals);
            hostVertexNormals = vertexNormals;
            hostVertexNormalFlags = new int[vertexNormals.Length];
            deviceVertexNormalFlags = accelerator.Allocate1D(hostVertexNormalFlags);
        }
        public void calculateVertexNormals(PainterlyVertexList vertexList, PainterlyFaceList faceList, FaceNormals faceNormals, Accelerator accelerator)
        {
            var hostVertexNormals = new Vector3[vertexList.hostVertices.Length];
            Parallel.For(0, vertexList.hostVertices.Length, i =>
            {
                var faceCount = vertexList.hostVertexFaceTopology.FaceCount[i];
                // A vertex with no faces gets +Z as a default so every entry holds a unit vector.
                if (faceCount <= 0)
                {
                    hostVertexNormals[i] = new Vector3(0, 0, 1);
                    return;
                }

                var sum = new Vector3();
                for (int j = 0; j < faceCount; j++)
                {
                    // Entries in FaceVertices are used as face indices into the face normals;
                    // negative entries are skipped.
                    int fid = vertexList.hostVertexFaceTopology.FaceVertices[i, j];
                    if (fid < 0) continue;
                    sum += faceNormals.hostFaceNormals[fid];
                }
                // Normalize follows, so this division only scales the sum and does not change its
                // direction.
                sum /= faceCount;
                hostVertexNormals[i] = Vector3.Normalize(sum);
            });
            updateVertexNormalData(hostVertexNormals, accelerator);
        }
        /// <summary>
        /// Only device buffers are freed; the host arrays stay readable.
        /// </summary>
        public void Dispose()
        {
            deviceVertexNormals.Dispose();
            deviceVertexNormalFlags.Dispose();
        }
    }
}
