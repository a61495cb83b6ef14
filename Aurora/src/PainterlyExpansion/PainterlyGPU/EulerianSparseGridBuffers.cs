/*
 * Allocates and owns the fixed-capacity device buffers of a brick-based sparse grid. It holds a
 * hash slot table of HashCapacity entries, per-brick coordinate and tag arrays, four brick index
 * lists, six face-neighbor tables and five single-int counters. It also holds float payload pools
 * sized for BrickVolume cells in each of MaxBricks slots. The constructor validates the sizes and
 * allocates only, and Dispose frees every buffer.
 */
using System;
using ILGPU;
using ILGPU.Runtime;
using Aurora.PainterlyTypes;
using PainterlyExpansion.PainterlyTypes;

namespace PainterlyExpansion.PainterlyGPU
{
    public sealed class EulerianSparseGridBuffers : IDisposable
    {
        // Hash / brick topology
        public readonly int HashCapacity;     // power of two
        /// <summary>
        /// Capacity minus one; because capacity is a power of two, ANDing a hash with this mask
        /// equals taking it modulo the capacity, e.g. capacity 1024 gives mask 1023.
        /// </summary>
        public readonly int HashMask;
        public readonly int MaxBricks;

        /// <summary>
        /// Per-brick integer arrays, each with one entry per brick slot up to MaxBricks.
        /// </summary>
        public MemoryBuffer1D<int, Stride1D.Dense> BrickX;
        public MemoryBuffer1D<int, Stride1D.Dense> BrickY;
        public MemoryBuffer1D<int, Stride1D.Dense> BrickZ;
        public MemoryBuffer1D<int, Stride1D.Dense> BrickTags;
        /// <summary>
        /// Sized by HashCapacity rather than MaxBricks, so the slot table and the brick pool can
        /// differ in size.
        /// </summary>
        public MemoryBuffer1D<int, Stride1D.Dense> HashSlots;

        // Worklists
        public MemoryBuffer1D<int, Stride1D.Dense> ActiveBricks;
        /// <summary>
        /// Each of the four index lists can hold every brick slot.
        /// </summary>
        public MemoryBuffer1D<int, Stride1D.Dense> SolveBricks;
        public MemoryBuffer1D<int, Stride1D.Dense> FrontierA;
        public MemoryBuffer1D<int, Stride1D.Dense> FrontierB;

        // Six-neighbor lookup
        public MemoryBuffer1D<int, Stride1D.Dense> NbrXm;
        /// <summary>
        /// One entry per brick for each of the six face directions, named minus and plus along X, Y
        /// and Z.
        /// </summary>
        public MemoryBuffer1D<int, Stride1D.Dense> NbrXp;
        public MemoryBuffer1D<int, Stride1D.Dense> NbrYm;
        public MemoryBuffer1D<int, Stride1D.Dense> NbrYp;
        public MemoryBuffer1D<int, Stride1D.Dense> NbrZm;
        public MemoryBuffer1D<int, Stride1D.Dense> NbrZp;

        // Tiny counters
        public MemoryBuffer1D<int, Stride1D.Dense> BrickCount;
        /// <summary>
        /// Each counter is a single int held in device memory.
        /// </summary>
        public MemoryBuffer1D<int, Stride1D.Dense> ActiveBrickCount;
        public MemoryBuffer1D<int, Stride1D.Dense> SolveBrickCount;
        public MemoryBuffer1D<int, Stride1D.Dense> FrontierCountA;
        public MemoryBuffer1D<int, Stride1D.Dense> FrontierCountB;

        // Payload (fixed-capacity dense pool)
        public readonly int BrickVolume;
        /// <summary>
        /// Cells available across all brick slots; e.g. 4096 bricks of volume 512 give 2,097,152
        /// entries in each float payload buffer.
        /// </summary>
        public readonly int MaxCellCount;
        public MemoryBuffer1D<float, Stride1D.Dense> Density;
        public MemoryBuffer1D<float, Stride1D.Dense> PressureA;
        public MemoryBuffer1D<float, Stride1D.Dense> PressureB;
        public MemoryBuffer1D<float, Stride1D.Dense> VelX;
        public MemoryBuffer1D<float, Stride1D.Dense> VelY;
        public MemoryBuffer1D<float, Stride1D.Dense> VelZ;

        public EulerianSparseGridBuffers(
            Accelerator accelerator,
            int maxBricks,
            int hashCapacity,
            int brickVolume)
        {
            if (maxBricks <= 0)
                throw new ArgumentOutOfRangeException(nameof(maxBricks));
            if (hashCapacity <= 0)
                throw new ArgumentOutOfRangeException(nameof(hashCapacity));
            // Power-of-two test: 1024 & 1023 is 0 and passes, while 1000 & 999 is 992 and throws.
            if ((hashCapacity & (hashCapacity - 1)) != 0)
                throw new ArgumentException("hashCapacity must be power-of-two.", nameof(hashCapacity));

            MaxBricks = maxBricks;
            HashCapacity = hashCapacity;
            HashMask = hashCapacity - 1;
            BrickVolume = brickVolume;
            MaxCellCount = maxBricks * brickVolume;

            // Allocation only; no buffer is cleared here.
            HashSlots = accelerator.Allocate1D<int>(hashCapacity);

            BrickX = accelerator.Allocate1D<int>(maxBricks);
            BrickY = accelerator.Allocate1D<int>(maxBricks);
            BrickZ = accelerator.Allocate1D<int>(maxBricks);
            BrickTags = accelerator.Allocate1D<int>(maxBricks);

            ActiveBricks = accelerator.Allocate1D<int>(maxBricks);
            SolveBricks = accelerator.Allocate1D<int>(maxBricks);
            FrontierA = accelerator.Allocate1D<int>(maxBricks);
            FrontierB = accelerator.Allocate1D<int>(maxBricks);

            NbrXm = accelerator.Allocate1D<int>(maxBricks);
            NbrXp = accelerator.Allocate1D<int>(maxBricks);
            NbrYm = accelerator.Allocate1D<int>(maxBricks);
            NbrYp = accelerator.Allocate1D<int>(maxBricks);
            NbrZm = accelerator.Allocate1D<int>(maxBricks);
            NbrZp = accelerator.Allocate1D<int>(maxBricks);

            BrickCount = accelerator.Allocate1D<int>(1);
            ActiveBrickCount = accelerator.Allocate1D<int>(1);
            SolveBrickCount = accelerator.Allocate1D<int>(1);
            FrontierCountA = accelerator.Allocate1D<int>(1);
            FrontierCountB = accelerator.Allocate1D<int>(1);

            Density = accelerator.Allocate1D<float>(MaxCellCount);
            PressureA = accelerator.Allocate1D<float>(MaxCellCount);
            PressureB = accelerator.Allocate1D<float>(MaxCellCount);
            VelX = accelerator.Allocate1D<float>(MaxCellCount);
            VelY = accelerator.Allocate1D<float>(MaxCellCount);
            VelZ = accelerator.Allocate1D<float>(MaxCellCount);
        }

        public void Dispose()
        {
            // Each field is disposed with a null check, since the fields are public and mutable
            // and may have been replaced or set to null.
            HashSlots?.Dispose();
            BrickX?.Dispose();
            BrickY?.Dispose();
            BrickZ?.Dispose();
            BrickTags?.Dispose();

            ActiveBricks?.Dispose();
            SolveBricks?.Dispose();
            FrontierA?.Dispose();
            FrontierB?.Dispose();

            NbrXm?.Dispose();
            NbrXp?.Dispose();
            NbrYm?.Dispose();
            NbrYp?.Dispose();
            NbrZm?.Dispose();
            NbrZp?.Dispose();

            BrickCount?.Dispose();
            ActiveBrickCount?.Dispose();
            SolveBrickCount?.Dispose();
            FrontierCountA?.Dispose();
            FrontierCountB?.Dispose();

            Density?.Dispose();
            PressureA?.Dispose();
            PressureB?.Dispose();
            VelX?.Dispose();
            VelY?.Dispose();
            VelZ?.Dispose();
        }
    }
}
