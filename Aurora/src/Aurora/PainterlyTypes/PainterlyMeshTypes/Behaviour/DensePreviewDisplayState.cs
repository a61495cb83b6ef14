/*
 * Holds per-vertex display data as flat host float arrays with matching ILGPU device buffers:
 * three floats per vertex for positions and normals, four for colours, plus a device-only int
 * buffer of dirty vertex indices. The constructor and EnsureCapacity size the three streams
 * together for one vertex count, EnsureDirtyVertexIndexCapacity sizes the index buffer on its own,
 * and Dispose releases every device buffer.
 */
using ILGPU;
using ILGPU.Runtime;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Behaviour
{
    // Packed display streams of the dense preview: xyz positions, xyz normals and rgba colours per vertex,
    // plus a scratch list of dirty vertex indices for partial packs.
    public class DensePreviewDisplayState
    {
        public int VertexCount;
        public float[] hostPackedPositions;
        public float[] hostPackedNormals;
        public float[] hostPackedColors;
        public MemoryBuffer1D<float, Stride1D.Dense> devicePackedPositions;
        public MemoryBuffer1D<float, Stride1D.Dense> devicePackedNormals;
        public MemoryBuffer1D<float, Stride1D.Dense> devicePackedColors;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceDirtyVertexIndices;

        public DensePreviewDisplayState(int vertexCount, Accelerator accelerator)
        {
            Allocate(vertexCount, accelerator);
        }

        public void EnsureCapacity(int vertexCount, Accelerator accelerator)
        {
            // Any change of count reallocates, smaller as well as larger, so the streams always
            // hold exactly VertexCount entries; the null test forces allocation when no position
            // buffer exists.
            if (vertexCount == VertexCount && devicePackedPositions != null)
                return;

            DisposePacked();
            Allocate(vertexCount, accelerator);
        }

        public void EnsureDirtyVertexIndexCapacity(int dirtyCount, Accelerator accelerator)
        {
            // Unlike the packed streams this buffer only grows: a request for fewer indices reuses
            // the larger buffer, so its Length can exceed the dirty count in use.
            if (deviceDirtyVertexIndices != null && deviceDirtyVertexIndices.Length >= dirtyCount)
                return;

            deviceDirtyVertexIndices?.Dispose();
            deviceDirtyVertexIndices = accelerator.Allocate1D<int>(dirtyCount);
        }

        private void Allocate(int vertexCount, Accelerator accelerator)
        {
            VertexCount = vertexCount;
            // Host arrays start zeroed, and Allocate1D(array) creates each device buffer with the
            // array's length and copies its contents, so host and device begin equal. Example: 100
            // vertices give 300, 300 and 400 floats.
            hostPackedPositions = new float[vertexCount * 3];
            hostPackedNormals = new float[vertexCount * 3];
            hostPackedColors = new float[vertexCount * 4];
            devicePackedPositions = accelerator.Allocate1D(hostPackedPositions);
            devicePackedNormals = accelerator.Allocate1D(hostPackedNormals);
            devicePackedColors = accelerator.Allocate1D(hostPackedColors);
        }

        private void DisposePacked()
        {
            devicePackedPositions?.Dispose();
            devicePackedNormals?.Dispose();
            devicePackedColors?.Dispose();
        }

        public void Dispose()
        {
            DisposePacked();
            deviceDirtyVertexIndices?.Dispose();
        }
    }
}
