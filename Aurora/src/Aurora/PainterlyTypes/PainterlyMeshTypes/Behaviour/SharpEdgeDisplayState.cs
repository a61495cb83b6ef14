/*
 * Keeps ILGPU buffers for an overlay of sharp mesh edges. Per-edge sharpness, flags and a
 * compacted index list are sized by edge count. A one-element device counter has a host mirror.
 * Line streams of two vertices per sharp edge are held both on the host and on the device.
 * EnsureEdgeCapacity and EnsureLineCapacity resize their groups independently, while the counter
 * is allocated once and is released only by Dispose.
 */
using ILGPU;
using ILGPU.Runtime;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Behaviour
{
    // Sharp-edge overlay: per physical edge sharpness and flag, the compacted list of sharp edges,
    // and the line stream built from them (two vertices per edge: xyz position, xyz normal, rgba colour).
    public class SharpEdgeDisplayState
    {
        public int EdgeCount;
        public int LineVertexCount;
        /// <summary>
        /// One-slot host array matching the one-int device counter allocated in the constructor.
        /// </summary>
        public int[] hostSharpEdgeCount = new int[1];
        public float[] hostLinePositions;
        public float[] hostLineNormals;
        public float[] hostLineColors;
        public MemoryBuffer1D<float, Stride1D.Dense> deviceEdgeSharpness;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceEdgeFlags;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceSharpEdgeIndices;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceSharpEdgeCount;
        public MemoryBuffer1D<float, Stride1D.Dense> deviceLinePositions;
        public MemoryBuffer1D<float, Stride1D.Dense> deviceLineNormals;
        public MemoryBuffer1D<float, Stride1D.Dense> deviceLineColors;

        public SharpEdgeDisplayState(int edgeCount, Accelerator accelerator)
        {
            deviceSharpEdgeCount = accelerator.Allocate1D<int>(1);
            AllocateEdges(edgeCount, accelerator);
            // Starts with an empty line stream: LineVertexCount is 0 but no line buffer exists
            // yet, so this call allocates host arrays of length 0 and one-vertex device buffers.
            EnsureLineCapacity(0, accelerator);
        }

        public void EnsureEdgeCapacity(int edgeCount, Accelerator accelerator)
        {
            if (edgeCount == EdgeCount && deviceEdgeFlags != null)
                return;

            DisposeEdges();
            AllocateEdges(edgeCount, accelerator);
        }

        public void EnsureLineCapacity(int sharpEdgeCount, Accelerator accelerator)
        {
            // Any change of count reallocates, shrinking included. Example: 5 sharp edges give 10
            // line vertices, so 30, 30 and 40 host floats.
            int lineVertexCount = sharpEdgeCount * 2;
            if (lineVertexCount == LineVertexCount && deviceLinePositions != null)
                return;

            DisposeLines();
            LineVertexCount = lineVertexCount;
            hostLinePositions = new float[lineVertexCount * 3];
            hostLineNormals = new float[lineVertexCount * 3];
            hostLineColors = new float[lineVertexCount * 4];
            // ILGPU allocates no empty buffer: an empty stream keeps one unused vertex on the device.
            int deviceVertices = System.Math.Max(1, lineVertexCount);
            deviceLinePositions = accelerator.Allocate1D<float>(deviceVertices * 3);
            deviceLineNormals = accelerator.Allocate1D<float>(deviceVertices * 3);
            deviceLineColors = accelerator.Allocate1D<float>(deviceVertices * 4);
        }

        private void AllocateEdges(int edgeCount, Accelerator accelerator)
        {
            EdgeCount = edgeCount;
            // Each edge buffer holds at least one element, so an edge count of 0 still allocates,
            // while EdgeCount keeps the requested value.
            deviceEdgeSharpness = accelerator.Allocate1D<float>(System.Math.Max(1, edgeCount));
            deviceEdgeFlags = accelerator.Allocate1D<int>(System.Math.Max(1, edgeCount));
            deviceSharpEdgeIndices = accelerator.Allocate1D<int>(System.Math.Max(1, edgeCount));
        }

        private void DisposeEdges()
        {
            deviceEdgeSharpness?.Dispose();
            deviceEdgeFlags?.Dispose();
            deviceSharpEdgeIndices?.Dispose();
        }

        private void DisposeLines()
        {
            deviceLinePositions?.Dispose();
            deviceLineNormals?.Dispose();
            deviceLineColors?.Dispose();
        }

        public void Dispose()
        {
            DisposeEdges();
            DisposeLines();
            deviceSharpEdgeCount?.Dispose();
        }
    }
}
