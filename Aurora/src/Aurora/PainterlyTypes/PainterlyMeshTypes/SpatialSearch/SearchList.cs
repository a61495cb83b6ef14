using ILGPU;
using ILGPU.Runtime;
using System;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.SpatialSearch
{
    /// <summary>
    /// Reusable spatial-search scratch buffers.
    ///
    /// This intentionally grows only when a larger active list is needed.
    /// </summary>
    public class SearchList
    {
        private static readonly int[] ZeroCount = new int[1];

        public int[] hostSearchList;
        public int hostCount;

        public MemoryBuffer1D<int, Stride1D.Dense> deviceSearchList;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceSearchCount;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceFlags;

        public int Capacity => deviceSearchList != null ? (int)deviceSearchList.Length : 0;

        public SearchList()
        {
        }

        public SearchList(int capacity, Accelerator accelerator)
        {
            EnsureCapacity(capacity, accelerator);
        }

        public SearchList(int[] activeRange, Accelerator accelerator)
        {
            EnsureCapacity(activeRange != null ? activeRange.Length : 0, accelerator);
        }

        public void EnsureCapacity(int requiredCount, Accelerator accelerator)
        {
            if (requiredCount < 0)
            {
                requiredCount = 0;
            }

            int currentCapacity = Capacity;
            bool valid =
                deviceSearchList != null &&
                deviceSearchCount != null &&
                deviceFlags != null &&
                currentCapacity >= requiredCount;

            if (valid)
            {
                return;
            }

            int newCapacity = currentCapacity > 0
                ? Math.Max(requiredCount, currentCapacity * 2)
                : requiredCount;

            // Allow a minimum one-element scratch buffer if the first useful active range is zero.
            // This avoids allocating a zero-length ILGPU view later if the helper writes even one flag.
            if (newCapacity < 1)
            {
                newCapacity = 1;
            }

            deviceSearchList?.Dispose();
            deviceSearchCount?.Dispose();
            deviceFlags?.Dispose();

            hostSearchList = new int[newCapacity];

            deviceSearchList = accelerator.Allocate1D<int>(newCapacity);
            deviceSearchCount = accelerator.Allocate1D<int>(1);
            deviceFlags = accelerator.Allocate1D<int>(newCapacity);

            ResetCount();
        }

        public void ResetCount()
        {
            if (deviceSearchCount == null)
            {
                return;
            }

            deviceSearchCount.CopyFromCPU(ZeroCount);
            hostCount = 0;
        }

        public int ReadCount()
        {
            if (deviceSearchCount == null)
            {
                hostCount = 0;
                return 0;
            }

            int[] countArray = deviceSearchCount.GetAsArray1D();
            hostCount = countArray != null && countArray.Length > 0 ? countArray[0] : 0;

            if (hostCount < 0)
            {
                hostCount = 0;
            }

            if (hostCount > Capacity)
            {
                hostCount = Capacity;
            }

            return hostCount;
        }

        /// <summary>
        /// Reads only the valid entries that were written by the device search.
        /// The cached array length is tightened to the returned count to prevent
        /// downstream code from iterating stale scratch-buffer entries.
        /// </summary>
        public int[] ReadActiveIndices()
        {
            int count = ReadCount();

            if (count <= 0 || deviceSearchList == null)
            {
                return Array.Empty<int>();
            }

            int[] indices = new int[count];
            deviceSearchList.View.SubView(0, count).CopyToCPU(indices);

            // Keep hostSearchList compact for any existing callers that still use it.
            if (hostSearchList == null || hostSearchList.Length != count)
            {
                hostSearchList = new int[count];
            }

            Array.Copy(indices, hostSearchList, count);
            return indices;
        }

        /// <summary>
        /// Ensures the buffers can hold the given active range and resets the count.
        /// Existing buffers are reused when they are large enough.
        /// </summary>
        public void updateSearchList(float[] activeRange, Accelerator accelerator)
        {
            EnsureCapacity(activeRange != null ? activeRange.Length : 0, accelerator);
            ResetCount();
        }

        public void Dispose()
        {
            deviceSearchList?.Dispose();
            deviceSearchCount?.Dispose();
            deviceFlags?.Dispose();
        }
    }
}
