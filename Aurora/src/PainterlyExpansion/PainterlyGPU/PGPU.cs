/*
 * Picks and owns a single ILGPU accelerator, and provides a per-point separation force helper. The
 * constructor tries backends in a fixed order: CUDA when requested and a CUDA device exists, then
 * an AMD OpenCL GPU, then the CPU. It throws if none of them yields a device. Each attempt first
 * tears down any previous context and accelerator, so one context and at most one accelerator are
 * held at a time. The Selected* properties describe the backend that succeeded. CreateContext or
 * CreateCudaContext, followed by Init or InitCuda, let callers rebuild the runtime and choose a
 * device by index, and Dispose releases both.
 */
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Runtime.CPU;
using ILGPU.Runtime.Cuda;
using ILGPU.Runtime.OpenCL;
using System;
using System.Collections.Generic;

namespace PainterlyExpansion.PainterlyGPU
{

    /// <summary>
    /// Static helpers that take ILGPU index and view types; each call scans the whole array, so the
    /// cost per element grows linearly with the point count.
    /// </summary>
    internal struct PainterlySearch
    {
        /// <summary>
        /// Averages, over neighbours closer than 15 units, the unit direction away from each
        /// neighbour divided by its distance. Example: point (0,0,0) with one neighbour at (5,0,0)
        /// gives (-1,0,0)/5, so the result is (-0.2,0,0).
        /// </summary>
        public static PainterlyTypes.Vector3 ComputeSeparation(Index1D index, ArrayView<PainterlyTypes.Vector3> vecs)
        {
            PainterlyTypes.Vector3 separation = new PainterlyTypes.Vector3(0, 0, 0); // Separation vector
            // An index of -1 means no point, and yields a zero force.
            if (index == -1)
                return separation;

            float separationDistance = 15f; // Separation threshold

            int neighborsCount = 0;

            for (int j = 0; j < vecs.Length; j++)
            {
                // Skipping the point itself, together with the distance > 0 test, keeps coincident
                // points out, so Normalize and the division never see a zero length.
                if (index != j)
                {
                    float distance = PainterlyTypes.Vector3.Distance(vecs[index], vecs[j]);

                    // Separation
                    if (distance < separationDistance && distance > 0.0f)
                    {
                        PainterlyTypes.Vector3 diff = PainterlyTypes.Vector3.Normalize(vecs[index] - vecs[j]);
                        // Dividing the unit direction by the distance weights each neighbour by
                        // 1/d, so nearer neighbours push harder.
                        separation += diff / distance;
                        neighborsCount++;
                    }
                }
            }

            // Normalize by the number of neighbors
            if (neighborsCount > 0)
            {
                // With no neighbours in range the sum stays zero and is returned as is.
                separation /= neighborsCount;
            }

            return separation;
        }

        public static PainterlyTypes.Vector3 ComputeCohesion(Index1D index, ArrayView<PainterlyTypes.Vector3> vecs)
        {
            return new PainterlyTypes.Vector3(0, 0, 0);
        }

        public static PainterlyTypes.Vector3 ComputeAlignment(Index1D index, ArrayView<PainterlyTypes.Vector3> vecs)
        {
            return new PainterlyTypes.Vector3(0, 0, 0);
        }

        /// <summary>
        /// Same weighting as ComputeSeparation, but with a 50-unit radius and with positions
        /// reached through rtIndex. Only the entries listed in rtIndex are compared, and entries
        /// holding the same value as rtIndex[index] are skipped.
        /// </summary>
        public static PainterlyTypes.Vector3 ComputeRTreeSeparation(Index1D index, ArrayView<int> rtIndex, ArrayView<PainterlyTypes.Vector3> vecs)
        {
            PainterlyTypes.Vector3 separation = new PainterlyTypes.Vector3(0, 0, 0); // Separation vector
 
            float separationDistance = 50.0f; // Separation threshold

            int neighborsCount = 0;

            for (int j = 0; j < rtIndex.Length; j++)
            {
                if (rtIndex[j] != rtIndex[index])
                {
                    float distance = PainterlyTypes.Vector3.Distance(vecs[rtIndex[index]], vecs[rtIndex[j]]);

                    // Separation
                    if (distance < separationDistance && distance > 0.0f)
                    {
                        PainterlyTypes.Vector3 diff = PainterlyTypes.Vector3.Normalize(vecs[rtIndex[index]] - vecs[rtIndex[j]]);
                        separation += diff / distance;
                        neighborsCount++;
                    }
                }
            }

            // Normalize by the number of neighbors
            if (neighborsCount > 0)
            {
                separation /= neighborsCount;
            }

            return separation;
        }
    }

    public class PGPU : IDisposable
    {
        /// <summary>
        /// Both fields are null when no backend is active, for example after Dispose or when an
        /// attempt has failed.
        /// </summary>
        Accelerator accelerator;
        Context context;

        public string SelectedBackend { get; private set; } = "None";
        public string SelectedDeviceName { get; private set; } = string.Empty;
        public string SelectedDeviceVendor { get; private set; } = string.Empty;

        public PGPU(int index, bool CUDA)
        {
            // Each attempt returns at once on success, so a CUDA device wins over AMD OpenCL,
            // which wins over the CPU.
            if (CUDA && TryInitCuda(index))
                return;

            if (TryInitPreferredAmdOpenCl(index))
                return;

            if (TryInitCpu())
                return;

            throw new NotSupportedException("Unable to initialize a supported ILGPU accelerator. Tried CUDA, then AMD OpenCL GPU, then CPU.");
        }

        /// <summary>
        /// Lists the names of the devices in the current context, in the same order that Init
        /// indexes them. The list is empty when no context exists.
        /// </summary>
        public List<string> GetDevices()
        {
            var deviceNames = new List<string>();
            if (context == null)
                return deviceNames;

            foreach (var device in context.Devices)
            {
                deviceNames.Add(device.Name);
            }
            return deviceNames;
        }

        public Accelerator GetAccelerator() => accelerator;

        /// <summary>
        /// Disposes the current accelerator and context and resets the Selected* properties. Init
        /// must follow before GetAccelerator returns anything, and Init itself does not set those
        /// properties again.
        /// </summary>
        public void CreateContext()
        {
            ResetRuntime();
            context = Context.Create((builder) => { builder.AllAccelerators().EnableAlgorithms(); });
        }
        public int CreateCudaContext()
        {
            ResetRuntime();
            context = Context.Create((builder) => { builder.Cuda().EnableAlgorithms(); });
            // The returned count is the valid index range for InitCuda.
            return context.GetCudaDevices().Count;
        }
        public void Init(int index)
        {
            DisposeAcceleratorOnly();
            // Requires a context from CreateContext. The index covers all devices in that context,
            // across backends.
            accelerator = context.Devices[index].CreateAccelerator(context);
        }

        public void InitCuda(int index)
        {
            DisposeAcceleratorOnly();
            accelerator = context.GetCudaDevice(index).CreateAccelerator(context);
        }

        private bool TryInitCuda(int index)
        {
            ResetRuntime();
            context = Context.Create((builder) => { builder.Cuda().EnableAlgorithms(); });

            var cudaDevices = context.GetCudaDevices();
            if (cudaDevices.Count < 1)
            {
                // The context is disposed before returning false, so the next attempt starts with
                // nothing held.
                DisposeContextOnly();
                return false;
            }

            // Out-of-range requests fall back to the nearest valid device instead of throwing.
            var safeIndex = ClampIndex(index, cudaDevices.Count);
            var cudaDevice = cudaDevices[safeIndex];
            accelerator = cudaDevice.CreateAccelerator(context);
            SelectedBackend = "CUDA";
            SelectedDeviceName = cudaDevice.Name;
            SelectedDeviceVendor = "NVIDIA";
            return true;
        }

        private bool TryInitPreferredAmdOpenCl(int index)
        {
            ResetRuntime();
            context = Context.Create((builder) => { builder.OpenCL().EnableAlgorithms(); });

            var candidates = new List<CLDevice>();
            foreach (var device in context.GetCLDevices())
            {
                if (IsPreferredAmdOpenClDevice(device))
                {
                    candidates.Add(device);
                }
            }

            if (candidates.Count < 1)
            {
                DisposeContextOnly();
                return false;
            }

            // After the descending sort, index 0 is the candidate with the most memory.
            candidates.Sort(CompareDevicesByMemoryDescending);

            var safeIndex = ClampIndex(index, candidates.Count);
            var clDevice = candidates[safeIndex];
            accelerator = clDevice.CreateAccelerator(context);
            SelectedBackend = "OpenCL";
            SelectedDeviceName = clDevice.Name;
            SelectedDeviceVendor = clDevice.Vendor.ToString();
            return true;
        }

        private bool TryInitCpu()
        {
            ResetRuntime();
            context = Context.Create((builder) => { builder.CPU().EnableAlgorithms(); });

            var cpuDevices = context.GetCPUDevices();
            if (cpuDevices.Count < 1)
            {
                DisposeContextOnly();
                return false;
            }

            // The CPU backend ignores the requested index and always takes the first CPU device.
            var cpuDevice = cpuDevices[0];
            accelerator = cpuDevice.CreateAccelerator(context);
            SelectedBackend = "CPU";
            SelectedDeviceName = cpuDevice.Name;
            SelectedDeviceVendor = "CPU";
            return true;
        }

        /// <summary>
        /// Accepts only devices whose type text contains "GPU", whose vendor is AMD by enum or by
        /// vendor name, and whose name does not mention Intel.
        /// </summary>
        private static bool IsPreferredAmdOpenClDevice(CLDevice device)
        {
            if (device == null)
                return false;

            if (device.DeviceType.ToString().IndexOf("GPU", StringComparison.OrdinalIgnoreCase) < 0)
                return false;

            var isAmd = device.Vendor == CLDeviceVendor.AMD
                || (device.VendorName ?? string.Empty).IndexOf("AMD", StringComparison.OrdinalIgnoreCase) >= 0
                || (device.VendorName ?? string.Empty).IndexOf("Advanced Micro Devices", StringComparison.OrdinalIgnoreCase) >= 0;
            if (!isAmd)
                return false;

            var deviceName = device.Name ?? string.Empty;
            // This name check rejects a device even when the vendor checks above have passed.
            if (deviceName.IndexOf("Intel", StringComparison.OrdinalIgnoreCase) >= 0)
                return false;

            return true;
        }

        private static int CompareDevicesByMemoryDescending(CLDevice a, CLDevice b)
        {
            // A null device counts as zero memory, so it sorts last.
            var aMem = a?.MemorySize ?? 0;
            var bMem = b?.MemorySize ?? 0;
            return bMem.CompareTo(aMem);
        }

        private void ResetRuntime()
        {
            DisposeAcceleratorOnly();
            DisposeContextOnly();
            SelectedBackend = "None";
            SelectedDeviceName = string.Empty;
            SelectedDeviceVendor = string.Empty;
        }

        private void DisposeAcceleratorOnly()
        {
            accelerator?.Dispose();
            accelerator = null;
        }

        private void DisposeContextOnly()
        {
            context?.Dispose();
            context = null;
        }

        /// <summary>
        /// Example: with count 3, index 5 becomes 2 and index -1 becomes 0. With count 0 it returns
        /// 0, but callers only reach it after checking that count is at least 1.
        /// </summary>
        private static int ClampIndex(int index, int count)
        {
            if (count <= 0)
                return 0;
            if (index < 0)
                return 0;
            if (index >= count)
                return count - 1;
            return index;
        }

        /// <summary>
        /// Releases the accelerator before the context it was created from.
        /// </summary>
        public void Dispose()
        {
            DisposeAcceleratorOnly();
            DisposeContextOnly();
        }
    }
}
