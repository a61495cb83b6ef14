/*
 * Holds ILGPU launch delegates for the sparse brick-grid kernels in EulerianSparseKernels, all
 * compiled for one accelerator in the constructor. Each public field is an Action whose first
 * parameter is the Index1D extent. Calling a field with an extent and buffer views enqueues one
 * launch of the matching static method on the accelerator's default stream. Several delegates take
 * hashSlots, brickX/Y/Z or the six nbr views. The cluster holds none of these buffers, so the
 * caller allocates them and passes them to every launch.
 */
namespace PainterlyExpansion.PainterlyGPU
{
    using System;
    using ILGPU;
    using ILGPU.Runtime;
    using PainterlyExpansion.PainterlyTypes;

    /// <summary>
    /// Each field's generic parameter list must match the type arguments of its
    /// LoadAutoGroupedStreamKernel call and the signature of the bound EulerianSparseKernels
    /// method. Changing one of the three without the others fails at compile time, not at run time.
    /// </summary>
    public sealed class EulerianSparseKernelCluster
    {
        /// <summary>
        /// Bound to EulerianSparseKernels.ClearMotionVectorsAndWeights, a different name from this
        /// field, which matters when searching for the kernel body.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // activeIndices
            ArrayView<Vector3>, // motion
            ArrayView<float>    // weights
        > ClearMotionAndWeightsKernel;

        /// <summary>
        /// Takes only the hashSlots view; EulerianSparseGridConfig reserves HashEmpty (-1) and
        /// HashLocked (-2) as the special slot values.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>      // hashSlots
        > ClearHashKernel;

        /// <summary>
        /// Bound to InsertBricksFromActiveVerts. maxBricks arrives twice, inside the config and as
        /// a separate int, and the caller supplies the two copies independently. brickCount and
        /// activeBrickCount are views, not ints, so those counts live in device memory and can be
        /// read back only after the launch has run on the stream.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // activeIndices
            ArrayView<Vector3>, // verts
            EulerianSparseGridConfig,
            ArrayView<int>,     // hashSlots
            ArrayView<int>, ArrayView<int>, ArrayView<int>, // brickX/Y/Z
            ArrayView<int>,     // brickCount
            ArrayView<int>,     // activeBricks
            ArrayView<int>,     // activeBrickCount
            int,                // hashMask
            int                 // maxBricks
        > InsertBricksKernel;

        /// <summary>
        /// Bound to CopyIntList; the caller's Index1D extent, not the view lengths, decides how
        /// many elements a launch covers.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // src
            ArrayView<int>      // dst
        > CopyIntListKernel;

        /// <summary>
        /// Bound to ExpandFrontier6. It reads frontierIn and writes frontierOut with its own count
        /// view, beside the solveBricks list and count, so input and output frontiers are separate
        /// buffers.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // frontierIn
            ArrayView<int>,     // hashSlots
            ArrayView<int>, ArrayView<int>, ArrayView<int>, // brickX/Y/Z
            ArrayView<int>,     // brickCount
            ArrayView<int>, ArrayView<int>, // solveBricks, solveBrickCount
            ArrayView<int>, ArrayView<int>, // frontierOut, frontierOutCount
            int,                // hashMask
            int                 // maxBricks
        > ExpandFrontierKernel;

        /// <summary>
        /// Bound to BuildSolveNeighbours. The six nbr views come in the order Xm, Xp, Ym, Yp, Zm,
        /// Zp, the same order BlurPressureKernel and PressureGradientToVelocityKernel use. All six
        /// are ArrayView&lt;int&gt;, so swapping two of them in a call still compiles.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // solveBricks
            ArrayView<int>, ArrayView<int>, ArrayView<int>, // brickX/Y/Z
            ArrayView<int>,     // hashSlots
            ArrayView<int>, ArrayView<int>, // nbrXm, nbrXp
            ArrayView<int>, ArrayView<int>, // nbrYm, nbrYp
            ArrayView<int>, ArrayView<int>, // nbrZm, nbrZp
            int                 // hashMask
        > BuildNeighboursKernel;

        /// <summary>
        /// The six float views are density, pressureA, pressureB, velX, velY and velZ, in that
        /// order; since all share one type, position alone ties each view to its role.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // solveBricks
            ArrayView<float>,   // density
            ArrayView<float>, ArrayView<float>, // pressureA, pressureB
            ArrayView<float>, ArrayView<float>, ArrayView<float> // velX/Y/Z
        > ClearSolveCellsKernel;

        /// <summary>
        /// Bound to DepositDensityTrilinearSparse; it is indexed through activeIndices and verts
        /// like InsertBricksKernel but takes only the hash lookup views and hashMask, with no brick
        /// counts.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // activeIndices
            ArrayView<Vector3>, // verts
            EulerianSparseGridConfig,
            ArrayView<int>,     // hashSlots
            ArrayView<int>, ArrayView<int>, ArrayView<int>, // brickX/Y/Z
            ArrayView<float>,   // density
            int                 // hashMask
        > DepositDensityKernel;

        public Action<Index1D,
            ArrayView<int>,     // solveBricks
            ArrayView<float>,   // density
            ArrayView<float>,   // pressureOut
            EulerianSparseGridConfig
        > InitPressureKernel;

        /// <summary>
        /// Bound to BlurPressure7Sparse; it takes distinct pressureIn and pressureOut views,
        /// matching the pressureA and pressureB pair that ClearSolveCellsKernel receives.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // solveBricks
            ArrayView<float>,   // pressureIn
            ArrayView<float>,   // pressureOut
            ArrayView<int>, ArrayView<int>, // nbrXm, nbrXp
            ArrayView<int>, ArrayView<int>, // nbrYm, nbrYp
            ArrayView<int>, ArrayView<int>  // nbrZm, nbrZp
        > BlurPressureKernel;

        /// <summary>
        /// Bound to ComputeVelocityFromPressureGradientSparse; it takes one pressure view, the
        /// velX/Y/Z views and the nbr views in the same order as BlurPressureKernel.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // solveBricks
            ArrayView<float>,   // pressure
            ArrayView<float>, ArrayView<float>, ArrayView<float>, // velX/Y/Z
            ArrayView<int>, ArrayView<int>, // nbrXm, nbrXp
            ArrayView<int>, ArrayView<int>, // nbrYm, nbrYp
            ArrayView<int>, ArrayView<int>, // nbrZm, nbrZp
            EulerianSparseGridConfig
        > PressureGradientToVelocityKernel;

        /// <summary>
        /// Bound to SampleCellVelocityToVerticesAddSparse; motionVectors and motionWeights have the
        /// same types as the views ClearMotionAndWeightsKernel takes.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // activeIndices
            ArrayView<Vector3>, // verts
            ArrayView<Vector3>, // motionVectors
            ArrayView<float>,   // motionWeights
            ArrayView<float>, ArrayView<float>, ArrayView<float>, // velX/Y/Z
            ArrayView<int>,     // hashSlots
            ArrayView<int>, ArrayView<int>, ArrayView<int>, // brickX/Y/Z
            EulerianSparseGridConfig,
            int                 // hashMask
        > SampleVelocityKernel;

        public Action<Index1D,
            ArrayView<int>      // buffer
        > ClearIntKernel;

        /// <summary>
        /// tagValue is a plain int; the config declares the int constants TagSolve = 1 and
        /// TagActive = 2.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // brickList
            ArrayView<int>,     // brickTags
            int                 // tagValue
        > MarkBrickTagsKernel;

        /// <summary>
        /// Bound to BuildBrickWireBoxes; its outputs are three flat float views rather than Vector3
        /// views, and inflate and the two colours are passed by value on each launch.
        /// </summary>
        public Action<Index1D,
            ArrayView<int>,     // brickList
            ArrayView<int>,     // brickTags
            ArrayView<int>, ArrayView<int>, ArrayView<int>, // brickX/Y/Z
            EulerianSparseGridConfig,
            float,              // inflate
            Vector3,            // activeColor
            Vector3,            // solveColor
            ArrayView<float>, ArrayView<float>, ArrayView<float> // outPos, outNrm, outCol
        > BuildBrickWireBoxesKernel;

        /// <summary>
        /// Each LoadAutoGroupedStreamKernel call compiles its method for this accelerator and lets
        /// ILGPU pick the group size, so construction pays one compilation per kernel while later
        /// launches only enqueue work. Those launches run asynchronously until the stream or
        /// accelerator is synchronized.
        /// </summary>
        public EulerianSparseKernelCluster(Accelerator accelerator)
        {
            ClearMotionAndWeightsKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<Vector3>, ArrayView<float>
            >(EulerianSparseKernels.ClearMotionVectorsAndWeights);

            ClearHashKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>
            >(EulerianSparseKernels.ClearHash);

            InsertBricksKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<Vector3>, EulerianSparseGridConfig,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, int, int
            >(EulerianSparseKernels.InsertBricksFromActiveVerts);

            CopyIntListKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<int>
            >(EulerianSparseKernels.CopyIntList);

            ExpandFrontierKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<int>,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, int, int
            >(EulerianSparseKernels.ExpandFrontier6);

            BuildNeighboursKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, int
            >(EulerianSparseKernels.BuildSolveNeighbours);

            ClearSolveCellsKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<float>, ArrayView<float>, ArrayView<float>,
                ArrayView<float>, ArrayView<float>, ArrayView<float>
            >(EulerianSparseKernels.ClearSolveCells);

            DepositDensityKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<Vector3>, EulerianSparseGridConfig,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<float>, int
            >(EulerianSparseKernels.DepositDensityTrilinearSparse);

            InitPressureKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<float>, ArrayView<float>, EulerianSparseGridConfig
            >(EulerianSparseKernels.InitPressureFromDensitySparse);

            BlurPressureKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<float>, ArrayView<float>,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>
            >(EulerianSparseKernels.BlurPressure7Sparse);

            PressureGradientToVelocityKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<float>,
                ArrayView<float>, ArrayView<float>, ArrayView<float>,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>,
                EulerianSparseGridConfig
            >(EulerianSparseKernels.ComputeVelocityFromPressureGradientSparse);

            SampleVelocityKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<float>,
                ArrayView<float>, ArrayView<float>, ArrayView<float>,
                ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>,
                EulerianSparseGridConfig, int
            >(EulerianSparseKernels.SampleCellVelocityToVerticesAddSparse);

            ClearIntKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>
            >(EulerianSparseKernels.ClearIntBuffer);

            MarkBrickTagsKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<int>, int
            >(EulerianSparseKernels.MarkBrickTags);

            BuildBrickWireBoxesKernel = accelerator.LoadAutoGroupedStreamKernel<
                Index1D, ArrayView<int>, ArrayView<int>,
                ArrayView<int>, ArrayView<int>, ArrayView<int>,
                EulerianSparseGridConfig, float, Vector3, Vector3,
                ArrayView<float>, ArrayView<float>, ArrayView<float>
            >(EulerianSparseKernels.BuildBrickWireBoxes);
        }
    }
}
