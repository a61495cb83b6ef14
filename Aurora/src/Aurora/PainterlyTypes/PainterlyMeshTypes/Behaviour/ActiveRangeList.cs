/*
 * Keeps a per-vertex float array on the host paired with a device buffer of the same values on an
 * ILGPU accelerator. Constructors upload the initial array; later updates go through
 * SyncFromArray, which copies in place when the length is unchanged and reallocates otherwise,
 * then keeps a private copy as the host array. List-based entry points turn their input into an
 * array and use that same path.
 */
using System;
using ILGPU;
using ILGPU.Runtime;

#nullable enable

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Behaviour
{
    // POD mesh storage. All computation lives in external services.
    public class ActiveRangeList
    {
        public float[] hostActiveRange;
        public MemoryBuffer1D<float, Stride1D.Dense> deviceActiveRange;

        public ActiveRangeList(int VertexCount, Accelerator accelerator)
        {
            hostActiveRange = new float[VertexCount];
            deviceActiveRange = accelerator.Allocate1D(hostActiveRange);
        }

        public ActiveRangeList(float[] activeRange, Accelerator accelerator)
        {
            // The host field holds the caller's array itself, so later edits to it by the caller
            // show up here but not on the device.
            hostActiveRange = activeRange;
            deviceActiveRange = accelerator.Allocate1D(activeRange);
        }

        /// <summary>
        /// A null list becomes an empty array, giving zero-length host and device storage.
        /// </summary>
        public ActiveRangeList(System.Collections.Generic.List<float> activeRange, Accelerator accelerator)
            : this(activeRange?.ToArray() ?? Array.Empty<float>(), accelerator)
        {
        }

        public void SyncFromArray(float[] activeRange, Accelerator accelerator)
        {
            if (activeRange == null)
                throw new ArgumentNullException(nameof(activeRange));

            // For example, going from 1000 to 1200 values frees and reallocates, while 1000 to
            // 1000 only copies into the existing buffer.
            if (deviceActiveRange == null || deviceActiveRange.Length != activeRange.Length)
            {
                deviceActiveRange?.Dispose();
                deviceActiveRange = accelerator.Allocate1D(activeRange);
            }
            else
            {
                deviceActiveRange.CopyFromCPU(activeRange);
            }

            // Cloning keeps later caller edits to activeRange out of the host copy.
            hostActiveRange = (float[])activeRange.Clone();
        }

        public void SyncFromList(System.Collections.Generic.IReadOnlyList<float> activeRange, Accelerator accelerator)
        {
            if (activeRange == null)
                throw new ArgumentNullException(nameof(activeRange));

            // Copies into a fresh array because SyncFromArray needs an array it can upload and
            // clone.
            float[] buffer = new float[activeRange.Count];
            for (int i = 0; i < activeRange.Count; i++)
                buffer[i] = activeRange[i];

            SyncFromArray(buffer, accelerator);
        }

        public void updateActiveRangeData(System.Collections.Generic.List<float> _activeRange, Accelerator accelerator)
        {
            SyncFromList(_activeRange, accelerator);
        }

        public void Dispose()
        {
            deviceActiveRange.Dispose();
        }
    }
}
