/*
 * Stores per-vertex motion data on an ILGPU accelerator: one host array of motion vectors mirrored
 * on the device, plus device-only weight, paint and sculpt buffers of the same length.
 * updateMotionVectorData keeps all four device buffers sized to the incoming array, and Dispose
 * releases them.
 */
using ILGPU;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Behaviour
{
    // POD mesh storage: per-vertex motion accumulators (behaviour motion + weight, paint and sculpt vectors).
    public class MotionVectorList
    {
        public Vector3[] hostMotionVectors;
        public MemoryBuffer1D<Vector3, Stride1D.Dense> deviceMotionVectors;
        public MemoryBuffer1D<float, Stride1D.Dense> deviceWeights;
        public MemoryBuffer1D<Vector3, Stride1D.Dense> devicePaintVectors;
        public MemoryBuffer1D<Vector3, Stride1D.Dense> deviceSculptVectors;

        public MotionVectorList(int VertexCount, Accelerator accelerator)
        {
            hostMotionVectors = new Vector3[VertexCount];
            deviceMotionVectors = accelerator.Allocate1D(hostMotionVectors);
            deviceWeights = accelerator.Allocate1D(new float[VertexCount]);
            devicePaintVectors = accelerator.Allocate1D(new Vector3[VertexCount]);
            deviceSculptVectors = accelerator.Allocate1D(new Vector3[VertexCount]);
        }

        public void updateMotionVectorData(Vector3[] motionVectors, Accelerator accelerator)
        {
            // With the same length only the motion vectors are uploaded, and the weight, paint and
            // sculpt buffers keep their contents; any other length disposes all four and
            // reallocates them, with the three companion buffers starting zeroed.
            if (deviceMotionVectors != null && deviceMotionVectors.Length == motionVectors.Length)
            {
                deviceMotionVectors.CopyFromCPU(motionVectors);
            }
            else
            {
                Dispose();
                int n = motionVectors.Length;
                deviceMotionVectors = accelerator.Allocate1D(motionVectors);
                deviceWeights = accelerator.Allocate1D(new float[n]);
                devicePaintVectors = accelerator.Allocate1D(new Vector3[n]);
                deviceSculptVectors = accelerator.Allocate1D(new Vector3[n]);
            }
            // The host field refers to the caller's array itself rather than a copy, so later
            // writes by the caller show up here.
            hostMotionVectors = motionVectors;
        }

        public void Dispose()
        {
            deviceMotionVectors?.Dispose();
            deviceWeights?.Dispose();
            devicePaintVectors?.Dispose();
            deviceSculptVectors?.Dispose();
        }
    }
}
