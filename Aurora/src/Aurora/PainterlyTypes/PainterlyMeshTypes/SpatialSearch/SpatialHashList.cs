/*
 * Holds the three integer tables of a spatial hash (Indices, HashKey, StartIndices) on the host,
 * each with a device buffer uploaded from it through the accelerator, and frees the device buffers
 * in Dispose.
 */
using System.Drawing.Drawing2D;
using ILGPU;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;
using Point3d = Rhino.Geometry.Point3d;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.SpatialSearch
{
    public class SpatialHashList
    {
        public SpatialHash hostSpatialHash;

        public MemoryBuffer1D<int, Stride1D.Dense> deviceIndices;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceKey;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceStartIndices;

        /// <summary>
        /// Creates all three tables zero-filled with one entry per vertex, so the device buffers
        /// start as zeros of that same length.
        /// </summary>
        public SpatialHashList(int VertexCount, Accelerator accelerator)
        {
            int vertexCount = VertexCount;

            SpatialHash sH = new SpatialHash();
            sH.Indices = new int[vertexCount];
            sH.HashKey = new int[vertexCount];
            sH.StartIndices = new int[vertexCount];

            hostSpatialHash = sH;

            deviceIndices = accelerator.Allocate1D(sH.Indices);
            deviceKey = accelerator.Allocate1D(sH.HashKey);
            deviceStartIndices = accelerator.Allocate1D(sH.StartIndices);
        }

        /// <summary>
        /// Uploads the given hash's arrays as they are; the device buffers are copies made at
        /// allocation, so later edits to the host arrays do not reach the device without a new
        /// upload.
        /// </summary>
        public SpatialHashList(SpatialHash spatialHash, Accelerator accelerator)
        {
            hostSpatialHash = spatialHash;

            deviceIndices = accelerator.Allocate1D(spatialHash.Indices);
            deviceKey = accelerator.Allocate1D(spatialHash.HashKey);
            deviceStartIndices = accelerator.Allocate1D(spatialHash.StartIndices);
        }

        public void Dispose()
        {
            deviceIndices.Dispose();
            deviceKey.Dispose();
            deviceStartIndices.Dispose();
        }
    }
}
