/*
 * Sizes a uniform grid around a vertex cloud and runs a fixed sequence of GPU passes that turns
 * vertex positions into per-vertex motion vectors. InitializeFromVertices computes a padded
 * bounding box, allocates EulerianGridBuffers and fills Config. Step must come after it and
 * launches, in order: clear, density deposit, active mask, repeated mask dilation, pressure init,
 * repeated pressure blur, pressure gradient and sampling back to the vertices. The grid buffers
 * and Config are the state shared between the two methods. Paired A/B buffers are swapped on the
 * host so each later stage reads ActiveMaskA and PressureA.
 */
using System;
using ILGPU;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;
using Aurora.PainterlyTypes;

namespace PainterlyExpansion.PainterlyGPU
{
    public sealed class EulerianExpansionSolver : IDisposable
    {
        /// <summary>
        /// Device that allocates the grid buffers; the kernel cluster is built from the same
        /// accelerator, so kernels and buffers share one device.
        /// </summary>
        private readonly ILGPU.Runtime.Accelerator _accelerator;
        private readonly EulerianKernelCluster _kernels;

        /// <summary>
        /// Public field rewritten by every InitializeFromVertices call and passed to the kernels on
        /// each Step.
        /// </summary>
        public EulerianGridConfig Config;
        public EulerianGridBuffers Grid { get; private set; }

        public EulerianExpansionSolver(ILGPU.Runtime.Accelerator accelerator)
        {
            _accelerator = accelerator;
            _kernels = new EulerianKernelCluster(accelerator);
        }

        public void InitializeFromVertices(
        PainterlyExpansion.PainterlyTypes.Vector3[] hostVertices,
        float cellSize,
        int paddingCells = 4,
        float targetCountPerCell = 2.0f,
        float pressureGain = 1.0f,
        float gradientGain = 1.0f,
        float vertexStrength = 1.0f,
        int blurIterations = 3,
        float activeThreshold = 0.0f)
        {
            if (hostVertices == null || hostVertices.Length == 0)
                throw new ArgumentException("hostVertices is null/empty");
            if (cellSize <= 0f)
                throw new ArgumentOutOfRangeException(nameof(cellSize));

            // Min and max both start at the first vertex, so the loop can begin at 1 and a single
            // vertex gives a zero-size box before padding.
            float minX = hostVertices[0].X, minY = hostVertices[0].Y, minZ = hostVertices[0].Z;
            float maxX = hostVertices[0].X, maxY = hostVertices[0].Y, maxZ = hostVertices[0].Z;

            for (int i = 1; i < hostVertices.Length; i++)
            {
                var p = hostVertices[i];
                if (p.X < minX) minX = p.X; else if (p.X > maxX) maxX = p.X;
                if (p.Y < minY) minY = p.Y; else if (p.Y > maxY) maxY = p.Y;
                if (p.Z < minZ) minZ = p.Z; else if (p.Z > maxZ) maxZ = p.Z;
            }

            // Padding is given in cells and added on every side; e.g. X spanning 0..10 with
            // cellSize 1 and 4 padding cells gives minX -4 and maxX 14, so dimX becomes 18.
            float padding = paddingCells * cellSize;
            minX -= padding; minY -= padding; minZ -= padding;
            maxX += padding; maxY += padding; maxZ += padding;

            // Ceiling keeps the far edge inside the grid, and Max(1, ...) turns a zero extent (one
            // vertex, zero padding) into one cell.
            int dimX = Math.Max(1, (int)Math.Ceiling((maxX - minX) / cellSize));
            int dimY = Math.Max(1, (int)Math.Ceiling((maxY - minY) / cellSize));
            int dimZ = Math.Max(1, (int)Math.Ceiling((maxZ - minZ) / cellSize));

            // The product is taken in long so three large dimensions cannot wrap int before the 64
            // million cell limit is checked.
            long highCount = (long)dimX * dimY * dimZ;
            if (highCount > 64_000_000L)
                throw new InvalidOperationException(
                    $"Eulerian grid too large: {dimX}x{dimY}x{dimZ} ({highCount:N0} cells). " +
                    "Increase cellSize or reduce bounds/padding.");

            // Re-initializing releases the previous grid buffers before the new size is allocated.
            Grid?.Dispose();
            Grid = new EulerianGridBuffers(_accelerator, dimX, dimY, dimZ);

            // Origin is the padded minimum corner. Negative blur counts become 0, and the dilation
            // count is one more than the blur count with a floor of 1; e.g. 3 blurs give 4
            // dilations, and -2 gives 0 blurs and 1 dilation.
            Config = new EulerianGridConfig
            {
                Origin = new PainterlyExpansion.PainterlyTypes.Vector3(minX, minY, minZ),
                DimX = dimX,
                DimY = dimY,
                DimZ = dimZ,
                CellSize = cellSize,
                InvCellSize = 1.0f / cellSize,
                TargetCountPerCell = targetCountPerCell,
                PressureGain = pressureGain,
                GradientGain = gradientGain,
                VertexStrength = vertexStrength,
                BlurIterations = Math.Max(0, blurIterations),
                HaloDilations = Math.Max(1, blurIterations + 1),
                ActiveThreshold = activeThreshold
            };
        }

        public void Step(PainterlyMesh painterlyMesh)
        {
            if (Grid == null)
                throw new InvalidOperationException("Eulerian grid not initialized. Call InitializeFromVertices first.");
            if (painterlyMesh == null)
                throw new ArgumentNullException(nameof(painterlyMesh));

            // Launches use one thread per device vertex in the deposit and sampling stages and one
            // per cell in all other stages.
            int vertexCount = (int)painterlyMesh.deviceVerts.Length;
            int cellCount = Grid.CellCount;

            // 0) Clear all grid state
            _kernels.ClearGridKernel(
                (Index1D)cellCount,
                Grid.CellDensityBuffer.View,
                Grid.ActiveMaskA.View,
                Grid.ActiveMaskB.View,
                Grid.PressureA.View,
                Grid.PressureB.View,
                Grid.CellVelX.View,
                Grid.CellVelY.View,
                Grid.CellVelZ.View);

            // 1) Density
            _kernels.DepositDensityKernel(
                (Index1D)vertexCount,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                Grid.CellDensityBuffer.View,
                Config);

            // 2) Active mask from density
            _kernels.BuildActiveMaskKernel(
                (Index1D)cellCount,
                Grid.CellDensityBuffer.View,
                Grid.ActiveMaskA.View);

            // 3) Halo dilation
            for (int i = 0; i < Config.HaloDilations; i++)
            {
                _kernels.DilateMaskKernel(
                    (Index1D)cellCount,
                    Grid.ActiveMaskA.View,
                    Grid.ActiveMaskB.View,
                    Config);

                // After each launch the A and B handles are swapped, so ActiveMaskA names the
                // buffer last passed second, and the chain alternates between the two without
                // copying.
                var tmp = Grid.ActiveMaskA;
                Grid.ActiveMaskA = Grid.ActiveMaskB;
                Grid.ActiveMaskB = tmp;
            }

            // 4) Pressure initialization from density
            _kernels.InitPressureKernel(
                (Index1D)cellCount,
                Grid.CellDensityBuffer.View,
                Grid.ActiveMaskA.View,
                Grid.PressureA.View,
                Config);

            // 5) Blur pressure
            for (int i = 0; i < Config.BlurIterations; i++)
            {
                _kernels.BlurPressureKernel(
                    (Index1D)cellCount,
                    Grid.PressureA.View,
                    Grid.PressureB.View,
                    Grid.ActiveMaskA.View,
                    Config);

                // Same swap for pressure; with BlurIterations 0 the loop is skipped and PressureA
                // keeps what the init stage was given.
                var tmp = Grid.PressureA;
                Grid.PressureA = Grid.PressureB;
                Grid.PressureB = tmp;
            }

            // 6) Pressure gradient → cell velocity
            _kernels.PressureGradientKernel(
                (Index1D)cellCount,
                Grid.PressureA.View,
                Grid.ActiveMaskA.View,
                Grid.CellVelX.View,
                Grid.CellVelY.View,
                Grid.CellVelZ.View,
                Config);

            // 7) Sample cell velocity into vertices
            _kernels.SampleToVertexMotionKernel(
                (Index1D)vertexCount,
                painterlyMesh.deviceVerts.View,
                painterlyMesh.ActiveRange.deviceActiveRange.View,
                painterlyMesh.MotionVectors.deviceMotionVectors.View,
                painterlyMesh.MotionVectors.deviceWeights.View,
                Grid.CellVelX.View,
                Grid.CellVelY.View,
                Grid.CellVelZ.View,
                Config);
        }

        public void Dispose()
        {
            // Only the grid buffers are released here.
            Grid?.Dispose();
        }
    }

}
