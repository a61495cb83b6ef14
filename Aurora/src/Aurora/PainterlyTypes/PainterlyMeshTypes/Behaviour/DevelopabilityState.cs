/*
 * Holds two Vector3 device buffers for the developability solver, one with a slot per face and one
 * per vertex. The constructor and any later resize both go through EnsureCapacity, so one instance
 * can be reused as face and vertex counts change; Dispose frees whichever buffers exist.
 */
using System;
using ILGPU;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Behaviour
{
    /// <summary>
    /// Per-domain working storage for the developability solver.
    /// Owns device buffers for face develop normals and vertex delta
    /// vectors. Lazily sized to the active domain's face/vertex counts.
    /// </summary>
    public class DevelopabilityState
    {
        public MemoryBuffer1D<Vector3, Stride1D.Dense>? deviceDevelopNormals;
        public MemoryBuffer1D<Vector3, Stride1D.Dense>? deviceVertexDelta;

        public DevelopabilityState(int faceCount, int vertexCount, Accelerator accelerator)
        {
            EnsureCapacity(faceCount, vertexCount, accelerator);
        }

        public void EnsureCapacity(int faceCount, int vertexCount, Accelerator accelerator)
        {
            if (accelerator == null) throw new ArgumentNullException(nameof(accelerator));
            // Matching is by exact length, not "at least": shrinking from 500 to 400 faces also
            // frees and reallocates, and the old contents are not carried over.
            if (deviceDevelopNormals == null || deviceDevelopNormals.Length != faceCount)
            {
                deviceDevelopNormals?.Dispose();
                deviceDevelopNormals = accelerator.Allocate1D<Vector3>(faceCount);
            }
            // The vertex buffer is checked on its own, so a call with a new vertex count but the
            // same face count replaces only this buffer.
            if (deviceVertexDelta == null || deviceVertexDelta.Length != vertexCount)
            {
                deviceVertexDelta?.Dispose();
                deviceVertexDelta = accelerator.Allocate1D<Vector3>(vertexCount);
            }
        }

        public void Dispose()
        {
            deviceDevelopNormals?.Dispose();
            deviceVertexDelta?.Dispose();
        }
    }
}
