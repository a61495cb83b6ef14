/*
 * Keeps reusable host and device staging buffers for a list of moved vertices: per-vertex flags, a
 * compact index list, a one-element counter, and per-entry positions, normals and active-range
 * values. EnsureCapacity grows all of them together and zeroes the counter, ResetCount zeroes it
 * again between uses, and ReadCount, ReadActiveIndices and ReadStagedData copy results back to the
 * host. Capacity is taken from the host index array, so that array and the device buffers are
 * sized together in EnsureCapacity.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using ILGPU;
using ILGPU.Runtime;
using Rhino;
using Rhino.Geometry;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.UserInput
{
    /// <summary>
    /// Reusable host/device staging buffers for dirty vertices.
    ///
    /// This grows ONLY when active capacity increases. Do not use this as a per-frame allocation path.
    /// Reset only writes the existing one-element count buffer.
    /// </summary>
    public class DirtyVertexBuffers
    {
        /// <summary>
        /// Shared one-element zero source so resetting the counter needs no allocation per call.
        /// </summary>
        private static readonly int[] ZeroCount = new int[1];

        public int[] hostMoveIndices;
        /// <summary>
        /// A one-element array so it can serve directly as the target of CopyToCPU.
        /// </summary>
        public int[] hostMoveCount;

        /// <summary>
        /// Three floats per entry, x, y, z, so its length is capacity * 3.
        /// </summary>
        public float[] hostDirtyPositions;
        public float[] hostDirtyNormals;
        public float[] hostDirtyActiveRange;

        public MemoryBuffer1D<int, Stride1D.Dense> deviceMoveFlags;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceMoveList;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceMoveCount;

        public MemoryBuffer1D<float, Stride1D.Dense> deviceDirtyPositions;
        public MemoryBuffer1D<float, Stride1D.Dense> deviceDirtyNormals;
        public MemoryBuffer1D<float, Stride1D.Dense> deviceDirtyActiveRange;

        public int Capacity => hostMoveIndices?.Length ?? 0;
        /// <summary>
        /// Returns the value cached by the last ReadCount or ResetCount without reading the device.
        /// </summary>
        public int HostCount => hostMoveCount != null && hostMoveCount.Length > 0 ? hostMoveCount[0] : 0;

        public DirtyVertexBuffers() { }

        public DirtyVertexBuffers(int capacity, Accelerator accelerator)
        {
            EnsureCapacity(capacity, accelerator);
        }

        public void EnsureCapacity(int requiredCount, Accelerator accelerator)
        {
            // Zero or negative requests become 1 so no buffer is allocated with zero length.
            if (requiredCount < 1) requiredCount = 1;

            int current = Capacity;
            // All six device buffers must exist and be large enough; if any check fails, every
            // buffer is reallocated together so their sizes stay in step.
            bool valid =
                deviceMoveFlags != null &&
                deviceMoveList != null &&
                deviceMoveCount != null &&
                deviceDirtyPositions != null &&
                deviceDirtyNormals != null &&
                deviceDirtyActiveRange != null &&
                current >= requiredCount;

            if (valid)
            {
                return;
            }

            // Doubles to reduce repeated reallocation: with capacity 100, a request for 150 gives
            // 200 and a request for 500 gives 500; the first allocation uses the request exactly.
            int newCapacity = current > 0
                ? Math.Max(requiredCount, current * 2)
                : requiredCount;

            // Avoid zero-length 1D allocations.
            if (newCapacity < 1)
            {
                newCapacity = 1;
            }

            // Old contents are dropped, not copied: host arrays are replaced and device buffers
            // freed.
            deviceMoveFlags?.Dispose();
            deviceMoveList?.Dispose();
            deviceMoveCount?.Dispose();
            deviceDirtyPositions?.Dispose();
            deviceDirtyNormals?.Dispose();
            deviceDirtyActiveRange?.Dispose();

            hostMoveIndices = new int[newCapacity];
            hostMoveCount = new int[1];

            hostDirtyPositions = new float[newCapacity * 3];
            hostDirtyNormals = new float[newCapacity * 3];
            hostDirtyActiveRange = new float[newCapacity];

            deviceMoveFlags = accelerator.Allocate1D<int>(newCapacity);
            deviceMoveList = accelerator.Allocate1D<int>(newCapacity);
            deviceMoveCount = accelerator.Allocate1D<int>(1);

            deviceDirtyPositions = accelerator.Allocate1D<float>(newCapacity * 3);
            deviceDirtyNormals = accelerator.Allocate1D<float>(newCapacity * 3);
            deviceDirtyActiveRange = accelerator.Allocate1D<float>(newCapacity);

            // Writes zero to the new counter so it starts at 0 on both host and device.
            ResetCount();
        }

        public void ResetCount()
        {
            if (deviceMoveCount == null)
            {
                return;
            }

            deviceMoveCount.CopyFromCPU(ZeroCount);

            if (hostMoveCount == null || hostMoveCount.Length == 0)
            {
                hostMoveCount = new int[1];
            }

            hostMoveCount[0] = 0;
        }

        public int ReadCount()
        {
            if (deviceMoveCount == null)
            {
                if (hostMoveCount == null || hostMoveCount.Length == 0)
                {
                    hostMoveCount = new int[1];
                }

                hostMoveCount[0] = 0;
                return 0;
            }

            if (hostMoveCount == null || hostMoveCount.Length == 0)
            {
                hostMoveCount = new int[1];
            }

            // Copies the device counter into the cached host array, which HostCount then reports.
            deviceMoveCount.CopyToCPU(hostMoveCount);

            int count = hostMoveCount[0];
            // Clamps into range: a device value of 1200 with capacity 1000 becomes 1000, and a
            // negative value becomes 0.
            if (count < 0) count = 0;
            if (count > Capacity) count = Capacity;

            hostMoveCount[0] = count;
            return count;
        }

        /// <summary>
        /// Reads only the valid active move indices; they are copied into the front of hostMoveIndices.
        /// </summary>
        public int[] ReadActiveIndices()
        {
            int count = ReadCount();

            if (count <= 0 || deviceMoveList == null)
            {
                return Array.Empty<int>();
            }

            int[] indices = new int[count];
            deviceMoveList.View.SubView(0, count).CopyToCPU(indices);

            // When hostMoveIndices is already long enough it keeps its length, so only the first
            // count entries are refreshed and later entries hold earlier data.
            if (hostMoveIndices == null || hostMoveIndices.Length < count)
            {
                hostMoveIndices = new int[count];
            }

            Array.Copy(indices, hostMoveIndices, count);
            return indices;
        }

        /// <summary>
        /// Reads staged dirty data for [0..count).
        /// Positions/normals are float3 records, active range is one float per record.
        /// </summary>
        public void ReadStagedData(int count)
        {
            if (count <= 0)
            {
                return;
            }

            // Three floats per record, so count 4 reads 12 floats each of positions and normals
            // and 4 active-range values.
            int floatCount = count * 3;

            // Fresh arrays replace the host staging arrays, so their lengths become count-based;
            // Capacity is unaffected because it reads hostMoveIndices.
            float[] positions = new float[floatCount];
            float[] normals = new float[floatCount];
            float[] activeRange = new float[count];

            deviceDirtyPositions.View.SubView(0, floatCount).CopyToCPU(positions);
            deviceDirtyNormals.View.SubView(0, floatCount).CopyToCPU(normals);
            deviceDirtyActiveRange.View.SubView(0, count).CopyToCPU(activeRange);

            hostDirtyPositions = positions;
            hostDirtyNormals = normals;
            hostDirtyActiveRange = activeRange;
        }

        /// <summary>
        /// Frees device buffers only, skipping any that are null; host arrays are left in place.
        /// </summary>
        public void Dispose()
        {
            deviceMoveFlags?.Dispose();
            deviceMoveList?.Dispose();
            deviceMoveCount?.Dispose();

            deviceDirtyPositions?.Dispose();
            deviceDirtyNormals?.Dispose();
            deviceDirtyActiveRange?.Dispose();
        }
    }
}
