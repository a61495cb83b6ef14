#nullable enable
using System;
using ILGPU;
using ILGPU.Algorithms;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;

// ===============================================================
// BorderDistanceGpu - Naked-border distance field solver
// ===============================================================

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Topology
{
    /// <summary>
    /// Static GPU helper that computes the geodesic-ish distance of every
    /// mesh vertex from the nearest naked (boundary) border, using a parallel
    /// Bellman-Ford style relaxation over the EDGE adjacency graph.
    ///
    /// This is a pure compute-math primitive: it does NOT touch mesh state
    /// or any other topology containers.
    /// Callers supply raw arrays + an ILGPU accelerator and receive back either
    /// a host float[] distance field or a "fall back to CPU" signal.
    /// </summary>
    internal static class BorderDistanceGpu
    {
        private const float Infinity = 1.0e30f;
        private const float Epsilon = 1.0e-4f;
        private const int BatchIterations = 8;

        private static readonly object KernelLock = new object();
        private static Accelerator? _kernelAccelerator;
        private static Action<Index1D, ArrayView<int>, ArrayView<float>>? _initDistancesKernel;
        private static Action<Index1D, ArrayView<int>, ArrayView<int>, int, ArrayView<int>, ArrayView<float>, ArrayView<float>, ArrayView<float>, ArrayView<int>, float, float>? _relaxDistancesKernel;

        /// <summary>
        /// Cheap host-side capability probe. Returns true when the supplied
        /// accelerator is a GPU, the mesh is large enough for GPU dispatch to
        /// amortize its setup cost, and every required input array is present
        /// and already sized to the expected layout. Does NOT allocate or
        /// dispatch anything.
        /// </summary>
        public static bool CanUse(
            Accelerator? accelerator,
            int vertexCount,
            int topoDepth,
            int[]? connectedVertices,
            int[]? connectedVertexCounts,
            int[]? nakedVertexFlags,
            int[]? connectedEdgeIds,
            float[]? uniqueEdgeLengths)
        {
            if (accelerator == null) return false;
            if (accelerator is ILGPU.Runtime.CPU.CPUAccelerator) return false;
            if (vertexCount < 50000) return false;
            if (topoDepth <= 0) return false;
            if (connectedVertices == null) return false;
            if (connectedVertexCounts == null) return false;
            if (nakedVertexFlags == null) return false;
            if (connectedEdgeIds == null) return false;
            if (uniqueEdgeLengths == null) return false;
            if (connectedVertices.Length < vertexCount * topoDepth) return false;
            if (connectedEdgeIds.Length < vertexCount * topoDepth) return false;
            if (connectedVertexCounts.Length != vertexCount) return false;
            if (nakedVertexFlags.Length != vertexCount) return false;
            return true;
        }

        /// <summary>
        /// Run the Bellman-Ford style relaxation on the GPU. The convergence
        /// loop is unrolled in batches of <see cref="BatchIterations"/>: a
        /// small per-iteration "changed" counter lets us exit as soon as the
        /// distance field stops moving while still avoiding a CPU round-trip
        /// after every single iteration.
        /// </summary>
        /// <param name="accelerator">The live ILGPU accelerator.</param>
        /// <param name="connectedVertices">Flattened [vertexCount * topoDepth] adjacency vertex indices.</param>
        /// <param name="connectedVertexCounts">Per-vertex adjacency counts (VertexCount length).</param>
        /// <param name="nakedVertexFlags">Per-vertex flag; vertices flagged 0 seed the field at distance zero.</param>
        /// <param name="topoDepth">Adjacency stride per vertex.</param>
        /// <param name="connectedEdgeIds">Flattened [vertexCount * topoDepth] unique-edge indices.</param>
        /// <param name="uniqueEdgeLengths">Length of every unique undirected edge.</param>
        /// <param name="distance">Out: resulting distance field (VertexCount length).</param>
        /// <param name="progress">Optional progress callback fired after each batch.</param>
        /// <returns>True if the GPU path produced a result; false on any failure (caller must fall back to CPU).</returns>
        public static bool TrySolve(
            Accelerator accelerator,
            int[] connectedVertices,
            int[] connectedVertexCounts,
            int[] nakedVertexFlags,
            int topoDepth,
            int[] connectedEdgeIds,
            float[] uniqueEdgeLengths,
            out float[]? distance,
            Action<float, string>? progress = null)
        {
            distance = null;
            if (!CanUse(
                accelerator,
                nakedVertexFlags?.Length ?? 0,
                topoDepth,
                connectedVertices,
                connectedVertexCounts,
                nakedVertexFlags,
                connectedEdgeIds,
                uniqueEdgeLengths))
                return false;

            EnsureKernels(accelerator);

            int n = nakedVertexFlags!.Length;
            int maxIterations = Math.Min(768, Math.Max(96, n / 384));

            int[] changedHost = new int[1];
            MemoryBuffer1D<int, Stride1D.Dense>? deviceConnectedVertices = null;
            MemoryBuffer1D<int, Stride1D.Dense>? deviceConnectedVertexCounts = null;
            MemoryBuffer1D<int, Stride1D.Dense>? deviceNakedFlags = null;
            MemoryBuffer1D<int, Stride1D.Dense>? deviceConnectedEdgeIds = null;
            MemoryBuffer1D<float, Stride1D.Dense>? deviceUniqueEdgeLengths = null;
            MemoryBuffer1D<float, Stride1D.Dense>? deviceDistanceA = null;
            MemoryBuffer1D<float, Stride1D.Dense>? deviceDistanceB = null;
            MemoryBuffer1D<int, Stride1D.Dense>? deviceChanged = null;

            try
            {
                deviceConnectedVertices = accelerator.Allocate1D(connectedVertices);
                deviceConnectedVertexCounts = accelerator.Allocate1D(connectedVertexCounts!);
                deviceNakedFlags = accelerator.Allocate1D(nakedVertexFlags!);
                deviceConnectedEdgeIds = accelerator.Allocate1D(connectedEdgeIds!);
                deviceUniqueEdgeLengths = accelerator.Allocate1D(uniqueEdgeLengths!);
                deviceDistanceA = accelerator.Allocate1D<float>(n);
                deviceDistanceB = accelerator.Allocate1D<float>(n);
                deviceChanged = accelerator.Allocate1D<int>(1);

                _initDistancesKernel!(n, deviceNakedFlags.View, deviceDistanceA.View);
                _initDistancesKernel(n, deviceNakedFlags.View, deviceDistanceB.View);
                accelerator.Synchronize();

                bool currentIsA = true;
                int completedIterations = 0;
                bool converged = false;

                while (completedIterations < maxIterations)
                {
                    changedHost[0] = 0;
                    deviceChanged.CopyFromCPU(changedHost);

                    int batchCount = Math.Min(BatchIterations, maxIterations - completedIterations);
                    for (int batchIteration = 0; batchIteration < batchCount; batchIteration++)
                    {
                        if (currentIsA)
                        {
                            _relaxDistancesKernel!(
                                n,
                                deviceConnectedVertices.View,
                                deviceConnectedVertexCounts.View,
                                topoDepth,
                                deviceConnectedEdgeIds.View,
                                deviceUniqueEdgeLengths.View,
                                deviceDistanceA.View,
                                deviceDistanceB.View,
                                deviceChanged.View,
                                Epsilon,
                                Infinity);
                        }
                        else
                        {
                            _relaxDistancesKernel!(
                                n,
                                deviceConnectedVertices.View,
                                deviceConnectedVertexCounts.View,
                                topoDepth,
                                deviceConnectedEdgeIds.View,
                                deviceUniqueEdgeLengths.View,
                                deviceDistanceB.View,
                                deviceDistanceA.View,
                                deviceChanged.View,
                                Epsilon,
                                Infinity);
                        }

                        currentIsA = !currentIsA;
                        completedIterations++;
                    }

                    accelerator.Synchronize();
                    deviceChanged.CopyToCPU(changedHost);
                    progress?.Invoke(
                        Math.Min(1.0f, completedIterations / (float)Math.Max(1, maxIterations)),
                        "Solving border distance field (ILGPU)");

                    if (changedHost[0] == 0)
                    {
                        converged = true;
                        break;
                    }
                }

                if (!converged)
                    return false;

                distance = currentIsA
                    ? deviceDistanceA.GetAsArray1D()
                    : deviceDistanceB.GetAsArray1D();

                for (int i = 0; i < distance.Length; i++)
                {
                    if (distance[i] >= 5.0e29f || float.IsNaN(distance[i]) || float.IsInfinity(distance[i]))
                        distance[i] = 0.0f;
                }

                return true;
            }
            catch
            {
                distance = null;
                return false;
            }
            finally
            {
                deviceChanged?.Dispose();
                deviceDistanceB?.Dispose();
                deviceDistanceA?.Dispose();
                deviceUniqueEdgeLengths?.Dispose();
                deviceConnectedEdgeIds?.Dispose();
                deviceNakedFlags?.Dispose();
                deviceConnectedVertexCounts?.Dispose();
                deviceConnectedVertices?.Dispose();
            }
        }

        private static void EnsureKernels(Accelerator accelerator)
        {
            lock (KernelLock)
            {
                if (ReferenceEquals(_kernelAccelerator, accelerator) &&
                    _initDistancesKernel != null &&
                    _relaxDistancesKernel != null)
                    return;

                _initDistancesKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<float>>(InitDistancesKernel);
                _relaxDistancesKernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<int>, int, ArrayView<int>, ArrayView<float>, ArrayView<float>, ArrayView<float>, ArrayView<int>, float, float>(RelaxDistancesKernel);
                _kernelAccelerator = accelerator;
            }
        }

        private static void InitDistancesKernel(Index1D index, ArrayView<int> nakedVertexFlags, ArrayView<float> distance)
        {
            distance[index] = nakedVertexFlags[index] == 0 ? 0.0f : Infinity;
        }

        private static void RelaxDistancesKernel(
            Index1D index,
            ArrayView<int> connectedVertices,
            ArrayView<int> connectedVertexCounts,
            int topoDepth,
            ArrayView<int> connectedEdgeIds,
            ArrayView<float> uniqueEdgeLengths,
            ArrayView<float> previousDistance,
            ArrayView<float> nextDistance,
            ArrayView<int> changedFlag,
            float epsilon,
            float infinity)
        {
            int vertexIndex = index;
            float best = previousDistance[vertexIndex];
            int adjacentCount = connectedVertexCounts[vertexIndex];
            if (adjacentCount > topoDepth)
                adjacentCount = topoDepth;

            int edgeBase = vertexIndex * topoDepth;
            for (int i = 0; i < adjacentCount; i++)
            {
                int slot = edgeBase + i;
                int neighborVertex = connectedVertices[slot];
                if (neighborVertex < 0 || neighborVertex >= previousDistance.Length || neighborVertex == vertexIndex)
                    continue;

                int edgeIndex = connectedEdgeIds[slot];
                if (edgeIndex < 0 || edgeIndex >= uniqueEdgeLengths.Length)
                    continue;

                float neighborDistance = previousDistance[neighborVertex];
                if (neighborDistance >= infinity * 0.5f)
                    continue;

                float candidate = neighborDistance + uniqueEdgeLengths[edgeIndex];
                if (candidate < best)
                    best = candidate;
            }

            nextDistance[vertexIndex] = best;
            if (best + epsilon < previousDistance[vertexIndex])
                Atomic.Add(ref changedFlag[0], 1);
        }
    }
}
