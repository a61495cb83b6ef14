/*
 * Builds a sparse, brick-based Eulerian grid on the GPU around a mesh's active vertices, turns
 * vertex density into a smoothed pressure field, and writes that field's gradient velocity into
 * the mesh's per-vertex motion buffers. InitializeFromVertices must run first: it fixes the grid
 * origin from a padded bounding box and allocates the device buffers. Each Step then rebuilds the
 * brick hash from scratch, grows a halo of solve bricks by frontier expansion, and runs the
 * deposit, pressure, blur, gradient and sampling kernels in order. All device counters pass
 * through one shared one-element host array. The Last* counts from the latest Step drive the debug
 * wire-box builder.
 */
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Algorithms;
using PainterlyExpansion.PainterlyTypes;
using System;
using Aurora.PainterlyTypes;


using Vector3 = PainterlyExpansion.PainterlyTypes.Vector3;

namespace PainterlyExpansion.PainterlyGPU
{
    /// <summary>
    /// Owns the grid buffers and wire buffers it allocates, but not the accelerator, which the
    /// caller supplies and must keep alive.
    /// </summary>
    public sealed class EulerianExpansionSparseSolver : IDisposable
    {
        private readonly Accelerator _accelerator;
        /// <summary>
        /// Every GPU pass in this class is launched through this kernel set, which is bound to the
        /// same accelerator as the buffers.
        /// </summary>
        private readonly EulerianSparseKernelCluster _kernels;

        /// <summary>
        /// Replaced as a whole by InitializeFromVertices and read by Step as it stands; Step takes
        /// its size limits from Grid, not from this field's maxBricks and hashCapacity.
        /// </summary>
        public EulerianSparseGridConfig Config;

        /// <summary>
        /// Total bricks in the hash after the last Step, including halo bricks; if Step returned
        /// before growth, it holds the count right after insertion.
        /// </summary>
        public int LastBrickCount { get; private set; }
        public int LastActiveBrickCount { get; private set; }
        public int LastSolveBrickCount { get; private set; }
        /// <summary>
        /// Set when the brick count or the solve count reached Grid.MaxBricks, so some cells may
        /// have been dropped that step.
        /// </summary>
        public bool LastOverflowed { get; private set; }

        public EulerianSparseGridBuffers Grid { get; private set; }

        /// <summary>
        /// Shared host staging slot for every counter upload and readback, so each read value must
        /// be copied out before the next transfer overwrites it.
        /// </summary>
        private readonly int[] _oneInt = new int[1];

        // Debug wire buffers (allocated lazily)
        private MemoryBuffer1D<float, Stride1D.Dense> _wirePosDev;
        private MemoryBuffer1D<float, Stride1D.Dense> _wireNrmDev;
        private MemoryBuffer1D<float, Stride1D.Dense> _wireColDev;
        /// <summary>
        /// Vertex capacity of the wire buffers; it only grows, so the buffers can be longer than
        /// the vertex count of a given call.
        /// </summary>
        private int _wireCapacityVerts;

        /// <summary>
        /// These host arrays are handed to the caller as-is and are overwritten by the next
        /// BuildDebugWireBoxes call.
        /// </summary>
        private float[] _wirePosHost;
        private float[] _wireNrmHost;
        private float[] _wireColHost;

        
        public EulerianExpansionSparseSolver(Accelerator accelerator)
        {
            _accelerator = accelerator ?? throw new ArgumentNullException(nameof(accelerator));
            _kernels = new EulerianSparseKernelCluster(accelerator);
        }

        /// <summary>
        /// Only the padded minimum corner is stored, as Config.Origin. For example, x values from 0
        /// to 10 with cellSize 0.5 and paddingCells 4 give pad 2 and an origin x of -2.
        /// </summary>
        public void InitializeFromVertices(
            Vector3[] hostVertices,
            float cellSize,
            int paddingCells = 4,
            float targetCountPerCell = 2.0f,
            float pressureGain = 1.0f,
            float gradientGain = 1.0f,
            float vertexStrength = 1.0f,
            int blurIterations = 3,
            float activeThreshold = 0.0f,
            int maxBricks = 65536,
            int hashCapacity = 131072) // power-of-two recommended

        {
            if (hostVertices == null || hostVertices.Length == 0) throw new ArgumentException("hostVertices is null/empty");
            if (cellSize <= 0) throw new ArgumentOutOfRangeException(nameof(cellSize));
            if (maxBricks <= 0) throw new ArgumentOutOfRangeException(nameof(maxBricks));
            // The power-of-two test is enforced, not optional: 131072 passes because 131072 &
            // 131071 is 0, while 100000 throws.
            if (hashCapacity <= 0 || (hashCapacity & (hashCapacity - 1)) != 0)
                throw new ArgumentException("hashCapacity must be power-of-two.", nameof(hashCapacity));

            // Min and max are seeded from the first vertex, so the scan starts at index 1.
            float minX = hostVertices[0].X, minY = hostVertices[0].Y, minZ = hostVertices[0].Z;
            float maxX = hostVertices[0].X, maxY = hostVertices[0].Y, maxZ = hostVertices[0].Z;

            for (int i = 1; i < hostVertices.Length; i++)
            {
                var v = hostVertices[i];
                if (v.X < minX) minX = v.X;
                if (v.Y < minY) minY = v.Y;
                if (v.Z < minZ) minZ = v.Z;
                if (v.X > maxX) maxX = v.X;
                if (v.Y > maxY) maxY = v.Y;
                if (v.Z > maxZ) maxZ = v.Z;
            }

            float pad = paddingCells * cellSize;
            minX -= pad; minY -= pad; minZ -= pad;
            maxX += pad; maxY += pad; maxZ += pad;

            // allocate or reallocate if needed
            if (Grid == null || Grid.MaxBricks != maxBricks || Grid.HashCapacity != hashCapacity)
            {
                Grid?.Dispose();
                // The brick volume of 64 has to match the hard-coded 64 cells per brick that Step
                // uses to size the cell kernels.
                Grid = new EulerianSparseGridBuffers(
                    _accelerator,
                    maxBricks: maxBricks,
                    hashCapacity: hashCapacity,
                    brickVolume: 64);
            }

            // BlurIterations is clamped to at least 0 and HaloDilations to at least 1;
            // blurIterations 3 gives HaloDilations 4, one ring more than the blur passes.
            Config = new EulerianSparseGridConfig
            {
                Origin = new Vector3(minX, minY, minZ),
                CellSize = cellSize,
                InvCellSize = 1.0f / cellSize,
                TargetCountPerCell = targetCountPerCell,
                PressureGain = pressureGain,
                GradientGain = gradientGain,
                VertexStrength = vertexStrength,
                BlurIterations = Math.Max(0, blurIterations),
                // enough dilation to make blur safe but still modest
                HaloDilations = Math.Max(1, blurIterations + 1),
                ActiveThreshold = activeThreshold,
                maxBricks = maxBricks,
                hashCapacity = hashCapacity
            };

        }

        /// <summary>
        /// Requires InitializeFromVertices first. activeIndices selects which mesh vertices take
        /// part, and only its first activeCount entries are used.
        /// </summary>
        public void Step(PainterlyMesh painterlyMesh, ArrayView<int> activeIndices, int activeCount)
        {
            if (Grid == null)
                throw new InvalidOperationException("Sparse Eulerian grid not initialized. Call InitializeFromVertices first.");
            if (painterlyMesh == null) throw new ArgumentNullException(nameof(painterlyMesh));

            // A zero count returns before anything is cleared, so the motion buffers keep their
            // previous values.
            if (activeCount <= 0)
                return;

            // Clear motion accumulators for active verts
            _kernels.ClearMotionAndWeightsKernel(
                (Index1D)activeCount,
                activeIndices,
                painterlyMesh.MotionVectors.deviceMotionVectors.View,
                painterlyMesh.MotionVectors.deviceWeights.View);

            // Clear hash slots (-1)
            _kernels.ClearHashKernel(
                (Index1D)Grid.HashCapacity,
                Grid.HashSlots.View);

            // Reset lists/counters on device (CopyFromCPU into 1-element buffers)
            _oneInt[0] = 0;
            // Every counter is zeroed before insertion because the insert and expand kernels
            // receive these counters as views and start from their current values.
            Grid.BrickCount.View.CopyFromCPU(_oneInt);
            Grid.ActiveBrickCount.View.CopyFromCPU(_oneInt);
            Grid.SolveBrickCount.View.CopyFromCPU(_oneInt);
            Grid.FrontierCountA.View.CopyFromCPU(_oneInt);
            Grid.FrontierCountB.View.CopyFromCPU(_oneInt);

            // Build initial sparse table
            _kernels.InsertBricksKernel(
                (Index1D)activeCount,
                activeIndices,
                painterlyMesh.deviceVerts.View,
                Config,
                Grid.HashSlots.View,
                Grid.BrickX.View,
                Grid.BrickY.View,
                Grid.BrickZ.View,
                Grid.BrickCount.View,
                Grid.ActiveBricks.View,
                Grid.ActiveBrickCount.View,
                Grid.HashMask,
                Grid.MaxBricks);

            // Insertion must finish before the brick counts are read back.
            _accelerator.Synchronize();

            // Read back brick counts
            Grid.BrickCount.View.CopyToCPU(_oneInt);
            LastBrickCount = _oneInt[0];
            
            Grid.ActiveBrickCount.View.CopyToCPU(_oneInt);
            LastActiveBrickCount = _oneInt[0];

            // A count at or above MaxBricks is treated as overflow.
            LastOverflowed = (LastBrickCount >= Grid.MaxBricks);


            Grid.ActiveBrickCount.View.CopyToCPU(_oneInt);
            int activeBricksCount = _oneInt[0];

            // With no active bricks, the motion accumulators have already been cleared, so the
            // active vertices end this step with zeroed motion.
            if (activeBricksCount <= 0)
                return;

            // Initialize solve list with active bricks
            _kernels.CopyIntListKernel(
                (Index1D)activeBricksCount,
                Grid.ActiveBricks.View,
                Grid.SolveBricks.View);

            // The solve list and frontier A both start as the active bricks, so every active brick
            // is also a solve brick.
            _kernels.CopyIntListKernel(
                (Index1D)activeBricksCount,
                Grid.ActiveBricks.View,
                Grid.FrontierA.View);

            // The solve and frontier-A counters must match the copied lists before expansion
            // appends to them.
            _oneInt[0] = activeBricksCount;
            Grid.SolveBrickCount.View.CopyFromCPU(_oneInt);
            Grid.FrontierCountA.View.CopyFromCPU(_oneInt);

            // Dilate halo bricks a few times (recompute each pass)
            int dilationPasses = Math.Max(1, (Config.HaloDilations + 4 - 1) / 4); // 4 ring-steps per pass
            int frontier = activeBricksCount;

            // Each pass expands the current frontier A into new neighbour bricks, adds them to the
            // solve list and collects them in frontier B.
            for (int pass = 0; pass < dilationPasses; pass++)
            {
                // clear frontier B count
                _oneInt[0] = 0;
                // Frontier B's counter must be reset every pass, because after a swap it holds the
                // previous frontier's count.
                Grid.FrontierCountB.View.CopyFromCPU(_oneInt);

                _kernels.ExpandFrontierKernel(
                    (Index1D)frontier,
                    Grid.FrontierA.View,
                    Grid.HashSlots.View,
                    Grid.BrickX.View, Grid.BrickY.View, Grid.BrickZ.View,
                    Grid.BrickCount.View,
                    Grid.SolveBricks.View, Grid.SolveBrickCount.View,
                    Grid.FrontierB.View, Grid.FrontierCountB.View,
                    Grid.HashMask,
                    Grid.MaxBricks);

                // The expansion must complete before the new frontier size is read.
                _accelerator.Synchronize();

                Grid.FrontierCountB.View.CopyToCPU(_oneInt);
                int next = _oneInt[0];
                // If a pass adds no bricks, growth has converged and the remaining passes are
                // skipped.
                if (next <= 0) break;

                // swap frontiers
                SwapFrontiers();
                // The next pass launches one thread per brick added in this pass.
                frontier = next;
            }

            // Read back final solve list count
            Grid.SolveBrickCount.View.CopyToCPU(_oneInt);
            int solveCount = _oneInt[0];
            // Since the solve list was seeded with at least one active brick, this return guards
            // only against a counter that did not survive growth.
            if (solveCount <= 0)
                return;

            // Build neighbor links for solve bricks (post-growth only)
            _kernels.BuildNeighboursKernel(
                (Index1D)solveCount,
                Grid.SolveBricks.View,
                Grid.BrickX.View, Grid.BrickY.View, Grid.BrickZ.View,
                Grid.HashSlots.View,
                Grid.NbrXm.View, Grid.NbrXp.View,
                Grid.NbrYm.View, Grid.NbrYp.View,
                Grid.NbrZm.View, Grid.NbrZp.View,
                Grid.HashMask);

            // Cell kernels run one thread per cell of every solve brick, so 10 solve bricks launch
            // 640 threads.
            int solveCellCount = solveCount * 64; // 64 per brick

            Grid.SolveBrickCount.View.CopyToCPU(_oneInt);
            LastSolveBrickCount = _oneInt[0];

            Grid.BrickCount.View.CopyToCPU(_oneInt);
            LastBrickCount = _oneInt[0];

            // Overflow is accumulated with the earlier flag, so an overflow found during insertion
            // is kept even if the later counts stay below the limit.
            LastOverflowed |= (LastBrickCount >= Grid.MaxBricks);
            LastOverflowed |= (LastSolveBrickCount >= Grid.MaxBricks);

            // Clear solve cells state
            _kernels.ClearSolveCellsKernel(
                (Index1D)solveCellCount,
                Grid.SolveBricks.View,
                Grid.Density.View,
                Grid.PressureA.View, Grid.PressureB.View,
                Grid.VelX.View, Grid.VelY.View, Grid.VelZ.View);


            // Deposit density (global hash samples; no neighbor clipping)
            _kernels.DepositDensityKernel(
                (Index1D)activeCount,
                activeIndices,
                painterlyMesh.deviceVerts.View,
                Config,
                Grid.HashSlots.View,
                Grid.BrickX.View, Grid.BrickY.View, Grid.BrickZ.View,
                Grid.Density.View,
                Grid.HashMask);


            // Pressure init
            _kernels.InitPressureKernel(
                (Index1D)solveCellCount,
                Grid.SolveBricks.View,
                Grid.Density.View,
                Grid.PressureA.View,
                Config);


            // Blur pressure (Jacobi, buffer-swapped)
            for (int iter = 0; iter < Config.BlurIterations; iter++)
            {
                // Each iteration reads PressureA and writes PressureB, then the swap makes the
                // newest result PressureA. Because of this, the gradient pass always reads
                // PressureA, and with zero iterations it reads the initial pressure directly.
                _kernels.BlurPressureKernel(
                    (Index1D)solveCellCount,
                    Grid.SolveBricks.View,
                    Grid.PressureA.View,
                    Grid.PressureB.View,
                    Grid.NbrXm.View, Grid.NbrXp.View,
                    Grid.NbrYm.View, Grid.NbrYp.View,
                    Grid.NbrZm.View, Grid.NbrZp.View);


                // Swap pressure buffers
                var tmp = Grid.PressureA;
                // The swap changes the Grid properties themselves, so which physical buffer is
                // PressureA carries over into later steps.
                Grid.PressureA = Grid.PressureB;
                Grid.PressureB = tmp;
            }


            // Pressure gradient -> velocity
            _kernels.PressureGradientToVelocityKernel(
                (Index1D)solveCellCount,
                Grid.SolveBricks.View,
                Grid.PressureA.View,
                Grid.VelX.View, Grid.VelY.View, Grid.VelZ.View,
                Grid.NbrXm.View, Grid.NbrXp.View,
                Grid.NbrYm.View, Grid.NbrYp.View,
                Grid.NbrZm.View, Grid.NbrZp.View,
                Config);


            // Sample sparse velocity back to vertices (global hash lookup)
            _kernels.SampleVelocityKernel(
                (Index1D)activeCount,
                activeIndices,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.MotionVectors.deviceMotionVectors.View,
                painterlyMesh.MotionVectors.deviceWeights.View,
                Grid.VelX.View, Grid.VelY.View, Grid.VelZ.View,
                Grid.HashSlots.View,
                Grid.BrickX.View, Grid.BrickY.View, Grid.BrickZ.View,
                Config,
                Grid.HashMask);

        }

        // --- debug drawing helpers ---

        public bool BuildDebugWireBoxes(
            bool includeSolveBricks,
            float inflate,
            out int lineVertexCount,
            out float[] positions,    // x,y,z
            out float[] normals,      // zeros
            out float[] colors)       // rgba
        {
            // The outputs stay null and zero unless a wire set is built.
            lineVertexCount = 0;
            positions = null;
            normals = null;
            colors = null;

            if (Grid == null)
                return false;

            // The boxes reflect the last Step, not the current vertex positions.
            int brickCount = includeSolveBricks ? LastSolveBrickCount : LastActiveBrickCount;
            if (brickCount <= 0)
                return false;

            // Each brick is drawn as a line list of 12 edges with 2 endpoints each, giving 24
            // vertices.
            lineVertexCount = brickCount * 24;

            // allocate device + host buffers
            if (_wireCapacityVerts < lineVertexCount || _wirePosDev == null)
            {
                // Normals use the same 3-float layout as positions, and colors use 4 floats per
                // vertex.
                _wireCapacityVerts = lineVertexCount;

                _wirePosDev?.Dispose();
                _wireNrmDev?.Dispose();
                _wireColDev?.Dispose();

                _wirePosDev = _accelerator.Allocate1D<float>(_wireCapacityVerts * 3);
                _wireNrmDev = _accelerator.Allocate1D<float>(_wireCapacityVerts * 3);
                _wireColDev = _accelerator.Allocate1D<float>(_wireCapacityVerts * 4);

                _wirePosHost = new float[_wireCapacityVerts * 3];
                _wireNrmHost = new float[_wireCapacityVerts * 3];
                _wireColHost = new float[_wireCapacityVerts * 4];
            }

            // mark tags: clear -> mark solve(1) -> mark active(2)
            _kernels.ClearIntKernel(
                (Index1D)Grid.MaxBricks,
                Grid.BrickTags.View);

            // Solve bricks are tagged 1 first, so active bricks, which are also in the solve list,
            // are re-tagged 2 afterwards and keep the active color.
            if (includeSolveBricks && LastSolveBrickCount > 0)
            {
                _kernels.MarkBrickTagsKernel(
                    (Index1D)LastSolveBrickCount,
                    Grid.SolveBricks.View,
                    Grid.BrickTags.View,
                    1);
            }

            if (LastActiveBrickCount > 0)
            {
                _kernels.MarkBrickTagsKernel(
                    (Index1D)LastActiveBrickCount,
                    Grid.ActiveBricks.View,
                    Grid.BrickTags.View,
                    2);
            }

            // Red marks halo solve bricks and cyan marks active bricks, matching tags 1 and 2.
            var solveColor = new Vector3(1f, 0.15f, 0.15f);
            var activeColor = new Vector3(0.15f, 0.95f, 1f);

            // build boxes over bricks
            int maxIters = includeSolveBricks ? LastSolveBrickCount : LastActiveBrickCount;

            // When solve bricks are included, iterating the solve list is enough, because it
            // already contains every active brick.
            var bricksView = includeSolveBricks ? Grid.SolveBricks.View : Grid.ActiveBricks.View;

            _kernels.BuildBrickWireBoxesKernel(
                (Index1D)maxIters,
                bricksView,
                Grid.BrickTags.View,
                Grid.BrickX.View, Grid.BrickY.View, Grid.BrickZ.View,
                Config,
                inflate,
                activeColor,
                solveColor,
                _wirePosDev.View,
                _wireNrmDev.View,
                _wireColDev.View);

            // The box kernel must finish before the buffers are copied to the host.
            _accelerator.Synchronize();

            // copy back
            _wirePosDev.View.CopyToCPU(_wirePosHost);
            _wireNrmDev.View.CopyToCPU(_wireNrmHost);
            _wireColDev.View.CopyToCPU(_wireColHost);

            // The returned arrays can be longer than lineVertexCount entries, so callers should
            // rely on lineVertexCount rather than on the array length.
            positions = _wirePosHost;
            normals = _wireNrmHost;
            colors = _wireColHost;

            return true;
        }

        /// <summary>
        /// Swapping references instead of copying makes the list just filled in frontier B the next
        /// pass's frontier A, and the old list the scratch target.
        /// </summary>
        private void SwapFrontiers()
        {
            // swap list buffers + counts by swapping references
            var tmpList = Grid.FrontierA;
            Grid.FrontierA = Grid.FrontierB;
            Grid.FrontierB = tmpList;

            var tmpCount = Grid.FrontierCountA;
            Grid.FrontierCountA = Grid.FrontierCountB;
            Grid.FrontierCountB = tmpCount;
        }

        /// <summary>
        /// Only the wire buffers and the grid are released; the accelerator stays with the caller.
        /// </summary>
        public void Dispose()
        {
            _wirePosDev?.Dispose();
            _wireNrmDev?.Dispose();
            _wireColDev?.Dispose();

            Grid?.Dispose();
        }
    }
}
