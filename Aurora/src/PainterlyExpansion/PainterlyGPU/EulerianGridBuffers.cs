using System;
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Algorithms;
using ILGPU.Algorithms.Random;
using Rhino.Geometry;
using Rhino.UI;

namespace PainterlyExpansion.PainterlyGPU
{
    /// <summary>
    /// Reusable GPU-side buffers for one owner-shared Eulerian grid.
    /// This class intentionally only owns allocation/disposal.
    /// </summary>
    public sealed class EulerianGridBuffers : System.IDisposable
    {
        public int DimX;
        public int DimY;
        public int DimZ;
        public int CellCount;
        

        // current cell density / occupancy buffer
        public MemoryBuffer1D<float, Stride1D.Dense> CellDensityBuffer;      // length = CellCount

        // ping-pong mask for:
        // - seed active cells
        // - immediate face-neighbor closure
        // - propagated active regions by rounds
        public MemoryBuffer1D<int, Stride1D.Dense> ActiveMaskA;       // length = CellCount
        public MemoryBuffer1D<int, Stride1D.Dense> ActiveMaskB;       // length = CellCount

        // ping-pong pressure buffer for boundary relaxation
        public MemoryBuffer1D<float, Stride1D.Dense> PressureA;       // length = CellCount
        public MemoryBuffer1D<float, Stride1D.Dense> PressureB;       // length = CellCount

        // cell-center velocity for basic projection (u,v,w defined at cell center)
        public MemoryBuffer1D<float, Stride1D.Dense> CellVelX;        // length = CellCount
        public MemoryBuffer1D<float, Stride1D.Dense> CellVelY;        // length = CellCount
        public MemoryBuffer1D<float, Stride1D.Dense> CellVelZ;        // length = CellCount
        

        public EulerianGridBuffers(Accelerator accelerator, int dimX, int dimY, int dimZ)
        {
            DimX = dimX;
            DimY = dimY;
            DimZ = dimZ;
            CellCount = dimX * dimY * dimZ;

            CellDensityBuffer = accelerator.Allocate1D<float>(CellCount);
            ActiveMaskA = accelerator.Allocate1D<int>(CellCount);
            ActiveMaskB = accelerator.Allocate1D<int>(CellCount);
            PressureA = accelerator.Allocate1D<float>(CellCount);
            PressureB = accelerator.Allocate1D<float>(CellCount);
            CellVelX = accelerator.Allocate1D<float>(CellCount);
            CellVelY = accelerator.Allocate1D<float>(CellCount);
            CellVelZ = accelerator.Allocate1D<float>(CellCount);
        }

        public void Dispose()
        {
            CellDensityBuffer?.Dispose();
            ActiveMaskA?.Dispose();
            ActiveMaskB?.Dispose();
            PressureA?.Dispose();
            PressureB?.Dispose();
            CellVelX?.Dispose();
            CellVelY?.Dispose();
            CellVelZ?.Dispose();
        }
    }
}
