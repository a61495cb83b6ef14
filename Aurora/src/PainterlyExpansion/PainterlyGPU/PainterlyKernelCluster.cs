/*
 * Compiles kernels from PainterlyKernel, RadixSorter and PainterlyMouseUtils for one ILGPU
 * accelerator and exposes each as an Action whose first parameter is the Index1D or Index2D launch
 * extent. The Accelerator and PGPU constructors call InitializeKernels at once. The parameterless
 * constructor leaves every delegate null, so InitializeKernels must run before any launch.
 * Invoking a property with an extent and views enqueues that method on the accelerator's default
 * stream; the class holds no buffers. The Vector3 and HalfEdgeGPU aliases stop a same-named type
 * from another imported namespace being picked instead.
 */
using System;
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Algorithms;
using ILGPU.Backends;
using ILGPU.Backends.PTX;
using Aurora.Utilities;
using Aurora.PainterlyGPU;
using System.Runtime.CompilerServices;
using Vector3 = PainterlyExpansion.PainterlyTypes.Vector3;
using HalfEdgeGPU = PainterlyExpansion.PainterlyTypes.HalfEdgeGPU;
using PainterlyExpansion.PainterlyTypes;

namespace PainterlyExpansion.PainterlyGPU
{
    // ---------------------------------------------------------------
    // Kernel Cluster
    // ---------------------------------------------------------------
    public class PainterlyKernelCluster
    {
        /// <summary>
        /// A public field rather than a property, unlike every other delegate here; bound to
        /// PainterlyKernel.CompactActiveFacesKernel and shaped like CompactSharpEdgesKernel, with
        /// three int views.
        /// </summary>
        public Action<Index1D,
                      ArrayView<int>,
                      ArrayView<int>,
                      ArrayView<int>> CompactActiveFaces;


        /// <summary>
        /// Bound to PainterlyKernel.ClearMotionVectors; it has the same parameter shape, an int
        /// view, a Vector3 view and a float view, as the sparse cluster's
        /// ClearMotionAndWeightsKernel.
        /// </summary>
        public Action<Index1D, ArrayView<int>, ArrayView<Vector3>, ArrayView<float>> ClearVectorsKernel { get; set; }
        /// <summary>
        /// Bound to PainterlyKernel.CalculateVectors, which the property name does not reveal. It
        /// launches over an Index2D extent, so the caller supplies two dimensions, and its last
        /// view holds int3 elements.
        /// </summary>
        public Action<Index2D,
            ArrayView<Vector3>,
            ArrayView<int>,
            ArrayView<Vector3>,
            ArrayView<float>,
            ArrayView<float>,
            ArrayView<Vector3>,
            ArrayView<int>,
            ArrayView<int>,
            ArrayView<int>,
            ArrayView<int3>> LoadedKernel { get; set; }

        /// <summary>
        /// Bound to CalculateBendingResistance; one of three delegates taking a HalfEdgeGPU view,
        /// with EvaluateSharpEdgesKernel and BuildSharpEdgeLineStreamKernel.
        /// </summary>
        public Action<Index1D,
            ArrayView<Vector3>,
            ArrayView<HalfEdgeGPU>,
            ArrayView<int>,
            ArrayView<Vector3>,
            ArrayView<float>,
            ArrayView<float>,
            ArrayView<float>> BendingKernel { get; set; }

        /// <summary>
        /// Bound to CalculateMeshAttractor; its first ten views have exactly LoadedKernel's types,
        /// followed by two more Vector3 views, and it also launches over Index2D.
        /// </summary>
        public Action<Index2D,
            ArrayView<Vector3>,
            ArrayView<int>,
            ArrayView<Vector3>,
            ArrayView<float>,
            ArrayView<float>,
            ArrayView<Vector3>,
            ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int3>,
            ArrayView<Vector3>,
            ArrayView<Vector3>> AttractorKernel { get; set; }

        /// <summary>
        /// Bound to CreateHashKeyGPU. Its two Vector3 views, three int views and one float view are
        /// positional only, so several same-typed arguments can be swapped without a compile error.
        /// </summary>
        public Action<Index1D,
                      ArrayView<Vector3>,
                      ArrayView<Vector3>,
                      ArrayView<int>,
                      ArrayView<int>,
                      ArrayView<int>,
                      ArrayView<float>> HashKeyKernel { get; set; }

        /// <summary>
        /// Bound to CreateStartIndicesGPU; its keys and indices views share their names with the
        /// keysIn and indicesIn inputs of StableScatterKernel.
        /// </summary>
        public Action<Index1D,
                      ArrayView<int>,   // keys
                      ArrayView<int>,   // indices
                      ArrayView<int>    // starts
                      > StartIndicesKernel { get; set; }

        /// <summary>
        /// This and the radix delegates below are loaded from RadixSorter rather than
        /// PainterlyKernel; the trailing int is a scalar passed by value on each launch.
        /// </summary>
        public Action<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>, int>
            BuildFlagsKernel
        { get; set; }

        public Action<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>,
                      ArrayView<int>, ArrayView<int>, ArrayView<int>, int>
            ScatterKernel
        { get; set; }

        /// <summary>
        /// BlockScanKernel and AddOffsetKernel share one signature, two int views and an int, so
        /// arguments meant for one compile against the other. AddOffsetKernel is bound to
        /// RadixSorter.AddOffSetKernel, spelled with a capital S.
        /// </summary>
        public Action<Index1D, ArrayView<int>, ArrayView<int>, int>
            BlockScanKernel
        { get; set; }

        public Action<Index1D, ArrayView<int>, ArrayView<int>, int>
            AddOffsetKernel
        { get; set; }

        /// <summary>
        /// Its two int scalars sit between the int views, fifth and sixth, so the call order must
        /// follow the declaration exactly.
        /// </summary>
        public Action<Index1D,
                      ArrayView<int>,
                      ArrayView<int>,
                      ArrayView<int>,
                      ArrayView<int>,
                      int,
                      int,
                      ArrayView<int>,
                      ArrayView<int>
                     > FusedScatterKernel
        { get; set; }

        /// <summary>
        /// Int scalars appear sixth and ninth among the parameters, so positional order must be
        /// kept when calling.
        /// </summary>
        public Action<Index1D,
                      ArrayView<int>, ArrayView<int>,
                      ArrayView<int>, ArrayView<int>,
                      ArrayView<int>,
                      int,
                      ArrayView<int>, ArrayView<int>,
                      int>
            OffsetScatterKernel
        { get; set; }

        public Action<Index1D,
                      ArrayView<int>, ArrayView<int>,
                      int, int>
            ComputeDigitKernel
        { get; set; }


        /// <summary>
        /// Seven int views and no scalar, unlike ScatterKernel, which ends with an int.
        /// </summary>
        public Action<Index1D,
                      ArrayView<int>,  // keysIn
                      ArrayView<int>,  // indicesIn
                      ArrayView<int>,  // counters
                      ArrayView<int>,  // offsets
                      ArrayView<int>,  // scratch
                      ArrayView<int>,  // outKeys
                      ArrayView<int>>  // outIndices
            StableScatterKernel
        { get; set; }


        /// <summary>
        /// The only delegate loaded from PainterlyMouseUtils. Its two 2D views must be ArrayView2D
        /// with Stride2D.DenseX, because a view with another stride type does not convert to these
        /// parameter types.
        /// </summary>
        public Action<Index1D, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<int>, ArrayView<float>, ArrayView2D<float, Stride2D.DenseX>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<int>, ArrayView<float>, ArrayView<float>, ArrayView<int>, ArrayView<Vector3>> MousePaintKernel
        {
            get; set;
        }
        /// <summary>
        /// Bound to CalculateFaceNormals; a DenseX 2D int view comes first, followed by two Vector3
        /// views and two int views.
        /// </summary>
        public Action<Index1D, ArrayView2D<int, Stride2D.DenseX>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<int>, ArrayView<int>> FaceNormalKernel
        {
            get; set;
        }

        /// <summary>
        /// Bound to CalculateVertexNormals; it takes the same kind of DenseX 2D int view as
        /// FaceNormalKernel, but after a 1D int view rather than first.
        /// </summary>
        public Action<Index1D, ArrayView<int>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<Vector3>, ArrayView<Vector3>> VertexNormalKernel
        {
            get; set;
        }

        /// <summary>
        /// Bound to CalculateDevelopabilityFaceTargets; it takes two DenseX 2D int views and ends
        /// with four float scalars passed by value.
        /// </summary>
        public Action<Index1D, ArrayView2D<int, Stride2D.DenseX>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<float>, ArrayView<Vector3>, float, float, float, float> DevelopabilityFaceKernel
        {
            get; set;
        }

        /// <summary>
        /// Bound to CalculateDevelopabilityVertexDeltas; it ends with an int and a float scalar,
        /// and a Vector3 view opens and closes its view list.
        /// </summary>
        public Action<Index1D, ArrayView<Vector3>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<int>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<Vector3>, ArrayView<float>, ArrayView<float>, ArrayView<Vector3>, int, float> DevelopabilityVertexKernel
        {
            get; set;
        }

        /// <summary>
        /// Bound to ApplyDevelopabilityDeltas; its two Vector3 views are told apart only by
        /// position.
        /// </summary>
        public Action<Index1D, ArrayView<Vector3>, ArrayView<Vector3>> ApplyDevelopabilityDeltaKernel
        {
            get; set;
        }

        /// <summary>
        /// Bound to EvaluateSharpEdges; the HalfEdgeGPU view comes first and two float scalars come
        /// last.
        /// </summary>
        public Action<Index1D,
                      ArrayView<HalfEdgeGPU>,
                      ArrayView<float>,
                      ArrayView<Vector3>,
                      ArrayView<float>,
                      ArrayView<int>,
                      float,
                      float> EvaluateSharpEdgesKernel { get; set; }

        /// <summary>
        /// Bound to PainterlyKernel.CompactSharpEdges, with the same three-int-view signature as
        /// CompactActiveFaces.
        /// </summary>
        public Action<Index1D,
                      ArrayView<int>,
                      ArrayView<int>,
                      ArrayView<int>> CompactSharpEdgesKernel { get; set; }

        /// <summary>
        /// Bound to BuildSharpEdgeLineStream. It takes an int view, the HalfEdgeGPU view, two
        /// Vector3 views and four float views, then one float scalar.
        /// </summary>
        public Action<Index1D,
                      ArrayView<int>,
                      ArrayView<HalfEdgeGPU>,
                      ArrayView<Vector3>,
                      ArrayView<Vector3>,
                      ArrayView<float>,
                      ArrayView<float>,
                      ArrayView<float>,
                      ArrayView<float>,
                      float> BuildSharpEdgeLineStreamKernel { get; set; }

        /// <summary>
        /// Bound to PackDensePreview; it ends with a float scalar and an int scalar.
        /// </summary>
        public Action<Index1D,
                      ArrayView<Vector3>,
                      ArrayView<Vector3>,
                      ArrayView<float>,
                      ArrayView<float>,
                      ArrayView<float>,
                      ArrayView<float>,
                      float,
                      int> PackDensePreviewKernel { get; set; }

        /// <summary>
        /// Its parameters are PackDensePreviewKernel's with one extra ArrayView&lt;int&gt; in
        /// front; the Index1D extent of each launch is chosen by the caller regardless of view
        /// lengths.
        /// </summary>
        public Action<Index1D,
                      ArrayView<int>,
                      ArrayView<Vector3>,
                      ArrayView<Vector3>,
                      ArrayView<float>,
                      ArrayView<float>,
                      ArrayView<float>,
                      ArrayView<float>,
                      float,
                      int> PackDensePreviewDirtyKernel { get; set; }

        /// <summary>
        /// Loads nothing, so every delegate stays null. Invoking one throws NullReferenceException
        /// until InitializeKernels has been called with an accelerator.
        /// </summary>
        public PainterlyKernelCluster() { }

        /// <summary>
        /// A null gpuContext becomes a null accelerator through ?., so the chained constructor
        /// throws ArgumentNullException for accelerator. A context whose GetAccelerator returns
        /// null ends the same way.
        /// </summary>
        public PainterlyKernelCluster(PGPU gpuContext) : this(gpuContext?.GetAccelerator())
        {
        }

        /// <summary>
        /// Null is rejected before loading; once this constructor returns, InitializeKernels has
        /// assigned every delegate.
        /// </summary>
        public PainterlyKernelCluster(Accelerator accelerator)
        {
            if (accelerator == null) throw new ArgumentNullException(nameof(accelerator));
            InitializeKernels(accelerator);
        }

        /// <summary>
        /// Assigns every delegate, compiling each method for the given accelerator. Calling it
        /// again with another accelerator replaces all of them, and later launches then run on that
        /// accelerator.
        /// </summary>
        public void InitializeKernels(Accelerator accelerator)
        {
            // Repeated here because the parameterless constructor lets callers reach this method
            // directly.
            if (accelerator == null) throw new ArgumentNullException(nameof(accelerator));

            // The type arguments of each load must match both the property type and the bound
            // method's parameters, or the line fails to compile. Loading is the costly step; later
            // invocations only enqueue work.
            ClearVectorsKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<Vector3>, ArrayView<float>>(PainterlyKernel.ClearMotionVectors);
            LoadedKernel = accelerator.LoadAutoGroupedStreamKernel<Index2D, ArrayView<Vector3>, ArrayView<int>, ArrayView<Vector3>, ArrayView<float>, ArrayView<float>, ArrayView<Vector3>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int3>>(PainterlyKernel.CalculateVectors);
            BendingKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<Vector3>, ArrayView<HalfEdgeGPU>, ArrayView<int>, ArrayView<Vector3>, ArrayView<float>, ArrayView<float>, ArrayView<float>>(PainterlyKernel.CalculateBendingResistance);
            AttractorKernel = accelerator.LoadAutoGroupedStreamKernel<Index2D, ArrayView<Vector3>, ArrayView<int>, ArrayView<Vector3>, ArrayView<float>, ArrayView<float>, ArrayView<Vector3>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int3>, ArrayView<Vector3>, ArrayView<Vector3>>(PainterlyKernel.CalculateMeshAttractor);
            HashKeyKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<float>>(PainterlyKernel.CreateHashKeyGPU);
            StartIndicesKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>>(PainterlyKernel.CreateStartIndicesGPU);
            // The RadixSorter loads run in a different order from the property declarations. Each
            // load is a separate call assigning a separate property, so this order has no effect.
            BuildFlagsKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>, int>(RadixSorter.BuildFlagsKernel);
            ScatterKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, int>(RadixSorter.ScatterKernel);
            BlockScanKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, int>(RadixSorter.BlockScanKernel);
            AddOffsetKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, int>(RadixSorter.AddOffSetKernel);
            OffsetScatterKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, int, ArrayView<int>, ArrayView<int>, int>(RadixSorter.OffsetScatterKernel);
            ComputeDigitKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, int, int>(RadixSorter.ComputeDigitKernel);
            StableScatterKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>>(RadixSorter.StableScatterKernel);
            FusedScatterKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>, ArrayView<int>, int, int, ArrayView<int>, ArrayView<int>>(RadixSorter.FusedScatterKernel);
            MousePaintKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<int>, ArrayView<float>, ArrayView2D<float, Stride2D.DenseX>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<int>, ArrayView<float>, ArrayView<float>, ArrayView<int>, ArrayView<Vector3>>(PainterlyMouseUtils.MousePaintKernel);
            FaceNormalKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView2D<int, Stride2D.DenseX>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<int>, ArrayView<int>>(PainterlyKernel.CalculateFaceNormals);
            VertexNormalKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<Vector3>, ArrayView<Vector3>>(PainterlyKernel.CalculateVertexNormals);
            // Declared first but assigned here, after the normal kernels; it is the only field
            // assigned in this method rather than a property.
            CompactActiveFaces = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, ArrayView<int>>(PainterlyKernel.CompactActiveFacesKernel);

            // The three developability kernels are loaded together. Nothing here fixes the order
            // in which a caller launches them.
            DevelopabilityFaceKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView2D<int, Stride2D.DenseX>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<Vector3>, ArrayView<Vector3>, ArrayView<float>, ArrayView<Vector3>, float, float, float, float>(PainterlyKernel.CalculateDevelopabilityFaceTargets);
            DevelopabilityVertexKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<Vector3>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<int>, ArrayView2D<int, Stride2D.DenseX>, ArrayView<Vector3>, ArrayView<float>, ArrayView<float>, ArrayView<Vector3>, int, float>(PainterlyKernel.CalculateDevelopabilityVertexDeltas);
            ApplyDevelopabilityDeltaKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<Vector3>, ArrayView<Vector3>>(PainterlyKernel.ApplyDevelopabilityDeltas);

            EvaluateSharpEdgesKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D,
                                                                                ArrayView<HalfEdgeGPU>,
                                                                                ArrayView<float>,
                                                                                ArrayView<Vector3>,
                                                                                ArrayView<float>,
                                                                                ArrayView<int>,
                                                                                float,
                                                                                float>(PainterlyKernel.EvaluateSharpEdges);
            CompactSharpEdgesKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D,
                                                                              ArrayView<int>,
                                                                              ArrayView<int>,
                                                                              ArrayView<int>>(PainterlyKernel.CompactSharpEdges);
            BuildSharpEdgeLineStreamKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D,
                                                                                     ArrayView<int>,
                                                                                     ArrayView<HalfEdgeGPU>,
                                                                                     ArrayView<Vector3>,
                                                                                     ArrayView<Vector3>,
                                                                                     ArrayView<float>,
                                                                                     ArrayView<float>,
                                                                                     ArrayView<float>,
                                                                                     ArrayView<float>,
                                                                                     float>(PainterlyKernel.BuildSharpEdgeLineStream);
            // The dirty variant below is compiled separately, although its signature differs from
            // this one only by the leading int view.
            PackDensePreviewKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D,
                                                                            ArrayView<Vector3>,
                                                                            ArrayView<Vector3>,
                                                                            ArrayView<float>,
                                                                            ArrayView<float>,
                                                                            ArrayView<float>,
                                                                            ArrayView<float>,
                                                                            float,
                                                                            int>(PainterlyKernel.PackDensePreview);
            PackDensePreviewDirtyKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D,
                                                                                 ArrayView<int>,
                                                                                 ArrayView<Vector3>,
                                                                                 ArrayView<Vector3>,
                                                                                 ArrayView<float>,
                                                                                 ArrayView<float>,
                                                                                 ArrayView<float>,
                                                                                 ArrayView<float>,
                                                                                 float,
                                                                                 int>(PainterlyKernel.PackDensePreviewDirty);




        }
    }
}
