/*
 * Wraps each grid-based motion kernel in a ready-to-call delegate, compiled once for one ILGPU
 * accelerator. The kernels' inputs and outputs fix a data path: ClearGrid zeroes density, both
 * masks, both pressure buffers and the three velocity components. DepositDensity then adds vertex
 * weights into the density buffer. The active-mask and dilate kernels turn density into a solve
 * mask. InitPressure, BlurPressure and PressureGradient turn density into per-cell velocity under
 * that mask. SampleToVertexMotion adds that velocity back onto each vertex's motion vector.
 * Deposit only adds to density, so Clear must run before it on every pass.
 */
using ILGPU.Runtime;
using ILGPU;

namespace PainterlyExpansion.PainterlyGPU
{
    using System;
    using ILGPU;
    using ILGPU.Runtime;
    using PainterlyExpansion.PainterlyTypes;

    /// <summary>
    /// One instance is tied to the accelerator passed to its constructor; the delegates must be
    /// invoked with views allocated on that same accelerator.
    /// </summary>
    public sealed class EulerianKernelCluster
    {
        /// <summary>
        /// The first argument is the launch extent; it should be the cell count, since every view
        /// is written at the thread index with no bounds check.
        /// </summary>
        public Action<Index1D,
            ArrayView<float>, // density
            ArrayView<int>,   // maskA
            ArrayView<int>,   // maskB
            ArrayView<float>, // pressureA
            ArrayView<float>, // pressureB
            ArrayView<float>, // velX
            ArrayView<float>, // velY
            ArrayView<float>  // velZ
        > ClearGridKernel;

        /// <summary>
        /// Launched with one thread per vertex; verts and activeRange are read at the thread index,
        /// while density is scattered atomically into the cell buffer.
        /// </summary>
        public Action<Index1D,
            ArrayView<Vector3>,       // verts
            ArrayView<float>,   // activeRange
            ArrayView<float>,         // cellDensity
            EulerianGridConfig
        > DepositDensityKernel;

        /// <summary>
        /// Launched per cell; writes 1 where density is above a small epsilon, so it must follow
        /// the deposit pass.
        /// </summary>
        public Action<Index1D,
            ArrayView<float>, // density
            ArrayView<int>    // activeMask
        > BuildActiveMaskKernel;

        /// <summary>
        /// Source and destination must be distinct buffers, because each cell reads its six
        /// neighbours from the source while other threads write the destination.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,   // srcMask
            ArrayView<int>,   // dstMask
            EulerianGridConfig
        > DilateMaskKernel;

        /// <summary>
        /// Launched per cell; cells outside the solve mask get zero pressure.
        /// </summary>
        public Action<Index1D,
            ArrayView<float>, // density
            ArrayView<int>,   // solveMask
            ArrayView<float>, // pressureOut
            EulerianGridConfig
        > InitPressureKernel;

        /// <summary>
        /// Reads one pressure buffer and writes the other; call it repeatedly with the two buffers
        /// swapped to blur more than once.
        /// </summary>
        public Action<Index1D,
            ArrayView<float>, // pressureIn
            ArrayView<float>, // pressureOut
            ArrayView<int>,   // solveMask
            EulerianGridConfig
        > BlurPressureKernel;

        /// <summary>
        /// Launched per cell; writes zero velocity wherever the mask is 0.
        /// </summary>
        public Action<Index1D,
            ArrayView<float>, // pressure
            ArrayView<int>,   // solveMask
            ArrayView<float>, // velX
            ArrayView<float>, // velY
            ArrayView<float>, // velZ
            EulerianGridConfig
        > PressureGradientKernel;

        /// <summary>
        /// Launched per vertex; adds to the existing motion vectors and weights rather than
        /// overwriting them, so callers must reset those buffers themselves.
        /// </summary>
        public Action<Index1D,
            ArrayView<Vector3>,       // verts
            ArrayView<float>,         // activeRange
            ArrayView<Vector3>,       // motionVectors
            ArrayView<float>,         // motionWeights
            ArrayView<float>,         // cellVelX
            ArrayView<float>,         // cellVelY
            ArrayView<float>,         // cellVelZ
            EulerianGridConfig
        > SampleToVertexMotionKernel;

        /// <summary>
        /// Kernel compilation happens here, so construction is costly and should be done once per
        /// accelerator, not per frame.
        /// </summary>
        public EulerianKernelCluster(Accelerator accelerator)
        {
            // Auto-grouped stream kernels pick their group size themselves and run on the
            // accelerator's default stream, so consecutive launches execute in order.
            ClearGridKernel =
                accelerator.LoadAutoGroupedStreamKernel<
                    Index1D,
                    ArrayView<float>,
                    ArrayView<int>,
                    ArrayView<int>,
                    ArrayView<float>,
                    ArrayView<float>,
                    ArrayView<float>,
                    ArrayView<float>,
                    ArrayView<float>
                >(EulerianKernels.ClearGrid);

            DepositDensityKernel =
                accelerator.LoadAutoGroupedStreamKernel<
                    Index1D,
                    ArrayView<Vector3>,
                    ArrayView<float>,
                    ArrayView<float>,
                    EulerianGridConfig
                >(EulerianKernels.DepositDensityTrilinear);

            BuildActiveMaskKernel =
                accelerator.LoadAutoGroupedStreamKernel<
                    Index1D,
                    ArrayView<float>,
                    ArrayView<int>
                >(EulerianKernels.BuildActiveMaskFromDensity);

            DilateMaskKernel =
                accelerator.LoadAutoGroupedStreamKernel<
                    Index1D,
                    ArrayView<int>,
                    ArrayView<int>,
                    EulerianGridConfig
                >(EulerianKernels.DilateMask6);

            InitPressureKernel =
                accelerator.LoadAutoGroupedStreamKernel<
                    Index1D,
                    ArrayView<float>,
                    ArrayView<int>,
                    ArrayView<float>,
                    EulerianGridConfig
                >(EulerianKernels.InitPressureFromDensity);

            BlurPressureKernel =
                accelerator.LoadAutoGroupedStreamKernel<
                    Index1D,
                    ArrayView<float>,
                    ArrayView<float>,
                    ArrayView<int>,
                    EulerianGridConfig
                >(EulerianKernels.BlurPressure7);

            PressureGradientKernel =
                accelerator.LoadAutoGroupedStreamKernel<
                    Index1D,
                    ArrayView<float>,
                    ArrayView<int>,
                    ArrayView<float>,
                    ArrayView<float>,
                    ArrayView<float>,
                    EulerianGridConfig
                >(EulerianKernels.ComputeVelocityFromPressureGradient);

            SampleToVertexMotionKernel =
                accelerator.LoadAutoGroupedStreamKernel<
                    Index1D,
                    ArrayView<Vector3>,
                    ArrayView<float>,
                    ArrayView<Vector3>,
                    ArrayView<float>,
                    ArrayView<float>,
                    ArrayView<float>,
                    ArrayView<float>,
                    EulerianGridConfig
                >(EulerianKernels.SampleCellVelocityToVerticesAdd);
        }
    }
}
