/*
 * Compiles the static kernels of PainterlyMouseUtils for one ILGPU accelerator and exposes each
 * one as a launch delegate. A delegate's first argument is the launch extent, with one thread per
 * index, and the remaining arguments go to the kernel in order. Launches are queued on the
 * accelerator's default stream. Built from an accelerator, or from a PGPU context that supplies
 * one, the instance is ready at once; the parameterless constructor leaves every delegate null
 * until InitializeKernels runs.
 */
using ILGPU;
using ILGPU.Algorithms;
using ILGPU.Runtime;

using PainterlyExpansion;
using PainterlyExpansion.PainterlyGPU;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;
using System;


namespace Aurora.PainterlyGPU
{
    public class UserInputKernels
    {
        // data for the gpu
        public Action<Index1D, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<float>, ArrayView2D<float, Stride2D.DenseX>> MouseSampleSearch { get; set; }


        /// <summary>
        /// Launch with the vertex count: the kernel runs once per vertex and reads up to 25 mouse
        /// samples.
        /// </summary>
        public Action<Index1D, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<int>, ArrayView<float>, ArrayView2D<float, Stride2D.DenseX>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<int>, ArrayView<float>, ArrayView<float>, ArrayView<int>, ArrayView<Vector3>> ProcessUserInput { get; set; }


        /// <summary>
        /// ProcessVectors and CombineVectors index a move list, so their extent is that list's
        /// length, such as the count CompactIndices produces.
        /// </summary>
        public Action<Index1D, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<float>, ArrayView<float>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<int>, ArrayView<float>, ArrayView<float>, ArrayView<int>, ArrayView<int>> ProcessVectors { get; set; }


        public Action<Index1D, ArrayView<int>, ArrayView<float>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<float>, ArrayView<float>> CombineVectors { get; set; }


        public Action<Index1D, ArrayView<float>, ArrayView<int>> FlagActiveVertices { get; set; }
        public Action<Index1D, ArrayView<int>, int> ClearIntBuffer { get; set; }
        /// <summary>
        /// CompactIndices appends through an atomic counter, so that counter must be cleared first,
        /// for example with ClearIntBuffer. The resulting index list can feed
        /// GatherDirtyVertexData.
        /// </summary>
        public Action<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>> CompactIndices { get; set; }
        /// <summary>
        /// The trailing int chooses whether a positive rebuild flag also marks a vertex to move.
        /// </summary>
        public Action<Index1D, ArrayView<float>, ArrayView<int>, ArrayView<int>, int> BuildMoveVertexFlags { get; set; }
        public Action<Index1D, ArrayView<int>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<float>, ArrayView<float>, ArrayView<float>, ArrayView<float>> GatherDirtyVertexData { get; set; }

        /// <summary>
        /// Leaves all delegates null, so InitializeKernels must run before any launch.
        /// </summary>
        public UserInputKernels()
        {
        }

        /// <summary>
        /// A null context becomes a null accelerator through ?., and the chained constructor
        /// rejects it with ArgumentNullException.
        /// </summary>
        public UserInputKernels(PGPU gpuContext)
            : this(gpuContext?.GetAccelerator())
        {
        }

        public UserInputKernels(Accelerator accelerator)
        {
            if (accelerator == null)
            {
                throw new ArgumentNullException(nameof(accelerator));
            }

            InitializeKernels(accelerator);
        }

        /// <summary>
        /// Calling this again rebinds every delegate to the new accelerator. Buffers passed to a
        /// delegate must belong to the accelerator it was loaded from.
        /// </summary>
        public void InitializeKernels(Accelerator accelerator)
        {
            if (accelerator == null)
            {
                throw new ArgumentNullException(nameof(accelerator));
            }

            // The type arguments must match the kernel's parameters exactly and in the same order
            // for the method group to convert.
            MouseSampleSearch = accelerator.LoadAutoGroupedStreamKernel<
                Index1D,
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<float>,
                ArrayView2D<float, Stride2D.DenseX>>(
                PainterlyMouseUtils.SampleSearch);


            // Delegate names differ from kernel names: MousePaintKernel is exposed as
            // ProcessUserInput, and ProcessMovementVectors as ProcessVectors.
            ProcessUserInput = accelerator.LoadAutoGroupedStreamKernel<
                Index1D,
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<int>,
                ArrayView<float>,
                ArrayView2D<float, Stride2D.DenseX>,
                ArrayView2D<int, Stride2D.DenseX>,
                ArrayView<int>,
                ArrayView<float>,
                ArrayView<float>,
                ArrayView<int>,
                ArrayView<Vector3>>(
                PainterlyMouseUtils.MousePaintKernel);


            ProcessVectors = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, 
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<float>,
                ArrayView<float>,
                ArrayView2D<int, Stride2D.DenseX>,
                ArrayView<int>,
                ArrayView<float>,
                ArrayView<float>,
                ArrayView<int>,
                ArrayView<int>>(
                PainterlyMouseUtils.ProcessMovementVectors);


            CombineVectors = accelerator.LoadAutoGroupedStreamKernel<
                Index1D,
                ArrayView<int>,
                ArrayView<float>,
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<float>,
                ArrayView<float>>(
                PainterlyMouseUtils.CombineVectors);

            FlagActiveVertices = accelerator.LoadAutoGroupedStreamKernel<
                Index1D,
                ArrayView<float>,
                ArrayView<int>>(
                PainterlyMouseUtils.BuildActiveVertexFlags);

            ClearIntBuffer = accelerator.LoadAutoGroupedStreamKernel<
                Index1D,
                ArrayView<int>,
                int>(
                PainterlyMouseUtils.ClearIntBufferKernel);

            CompactIndices = accelerator.LoadAutoGroupedStreamKernel<
                Index1D,
                ArrayView<int>,
                ArrayView<int>,
                ArrayView<int>>(
                PainterlyMouseUtils.CompactFlaggedIndices);

            BuildMoveVertexFlags = accelerator.LoadAutoGroupedStreamKernel<
                Index1D,
                ArrayView<float>,
                ArrayView<int>,
                ArrayView<int>,
                int>(
                PainterlyMouseUtils.BuildMoveVertexFlagsKernel);

            GatherDirtyVertexData = accelerator.LoadAutoGroupedStreamKernel<
                Index1D,
                ArrayView<int>,
                ArrayView<Vector3>,
                ArrayView<Vector3>,
                ArrayView<float>,
                ArrayView<float>,
                ArrayView<float>,
                ArrayView<float>>(
                PainterlyMouseUtils.GatherDirtyVertexDataKernel);
        }

    }

}
