/*
 * Declares private data holders used by the simulation's reset path, plus the component's
 * diagnostics and reset-validation levels. Two bundles carry the results of warmup work. One holds
 * prewarmed GPU results: the compute object, cached kernels and timings. The other holds
 * edge-adjacency results: the cutover report, topology arrays, sharp edges and timings. A mesh
 * audit records vertex and face counts and bad-face counts, with Known flags for counts that were
 * deferred. These types hold no logic beyond the audit's derived properties.
 */
using Rhino.Geometry;
using System;
using System.Collections.Immutable;
using System.IO.Compression;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry.Intersect;
using PainterlyExpansion;
using Aurora;
using ILGPU.Algorithms;
using ILGPU;
using ILGPU.Runtime;
using Rhino;
using PainterlyExpansion.PainterlyTypes;
using PainterlyExpansion.PainterlyGPU;
using Aurora.Utilities;
using Aurora.MeshCore;

namespace Aurora
{
    public partial class PainterlyBehaviors : ghgl.GLShaderComponentBase
    {
        public partial class AuroraSimulation
        {
            private sealed class CachedRuntimeKernelArtifacts
            {
                public Accelerator Accelerator;
                public PainterlyKernelCluster KernelCluster;
                public Aurora.PainterlyGPU.UserInputKernels UserInputKernels;
                /// <summary>
                /// Kept next to the Accelerator field because an ILGPU kernel delegate is bound to
                /// the accelerator that loaded it.
                /// </summary>
                public Action<
                    Index1D,
                    ArrayView<Vector3>,
                    ArrayView<Vector3>,
                    ArrayView2D<int, Stride2D.DenseX>,
                    ArrayView<int>,
                    ArrayView<float>> CurvatureKernel;
            }

            private sealed class ResetGpuWarmupArtifacts
            {
                public PainterlyCompute Compute;
                public CachedRuntimeKernelArtifacts RuntimeKernels;
                public long ComputeInitMs;
                public long RuntimeKernelBundleMs;
                public long TotalMs;
                public bool RuntimeKernelReuse;
            }

            private sealed class ResetEdgeCutoverWarmupArtifacts
            {
                public FaceAdjacencyEdgeCutoverReport Report;
                public AdjacentFaceTopology AdjacentFaces;
                public int[,] TopoFaces;
                public int[,] TopoVerts;
                public Line[] SharpEdges;
                public long InputPrepMs;
                public long TotalMs;
            }

            private sealed class FastResetMeshAudit
            {
                public string AuditMode;
                public int VertexCount;
                public int FaceCount;
                public int TopologyVertexCount;
                public int UsedVertexCount;
                public int DegenerateFaceCount;
                public int InvalidFaceCount;
                public int TinyAreaFaceCount;
                public bool TopologyCollapseLikely;
                /// <summary>
                /// Each Known flag says whether the matching count was actually measured. When a
                /// flag is false, the count carries no meaning and the label properties print
                /// Deferred instead.
                /// </summary>
                public bool TopologyVertexCountKnown;
                public bool UsedVertexCountKnown;
                public bool TinyAreaFaceCountKnown;
                public bool TopologyMergeStateKnown;
                public int SampledFaceCount;
                public bool EscalatedFromProductionFastPath;

                public bool HasDegenerateFaces => DegenerateFaceCount > 0;
                public bool HasInvalidFaces => InvalidFaceCount > 0;
                /// <summary>
                /// The unused-vertex and merge checks return false when their count was never
                /// measured, so a deferred audit never reports a problem it did not check.
                /// </summary>
                public bool HasUnusedVertices => UsedVertexCountKnown && UsedVertexCount < VertexCount;
                public bool HasTopologyVertexMerges => TopologyMergeStateKnown && TopologyVertexCount < VertexCount;
                /// <summary>
                /// Formatted with the invariant culture so diagnostic text does not change with the
                /// machine's locale.
                /// </summary>
                public string TopologyVertexCountLabel => TopologyVertexCountKnown ? TopologyVertexCount.ToString(System.Globalization.CultureInfo.InvariantCulture) : "Deferred";
                public string UsedVertexCountLabel => UsedVertexCountKnown ? UsedVertexCount.ToString(System.Globalization.CultureInfo.InvariantCulture) : "Deferred";
                public string TinyAreaFaceCountLabel => TinyAreaFaceCountKnown ? TinyAreaFaceCount.ToString(System.Globalization.CultureInfo.InvariantCulture) : "Deferred";
                /// <summary>
                /// Unlike the count labels, the boolean uses the default ToString, yielding True or
                /// False.
                /// </summary>
                public string HasTopologyVertexMergesLabel => TopologyMergeStateKnown ? HasTopologyVertexMerges.ToString() : "Deferred";
            }
        }

        private enum DiagnosticsMode
        {
            Off = 0,
            Basic = 1,
            Detailed = 2,
            Extended = 3
        }

        private enum ResetValidationMode
        {
            Production = 0,
            Sampled = 1,
            Full = 2,
            Diagnostic = 3
        }
    }
}
