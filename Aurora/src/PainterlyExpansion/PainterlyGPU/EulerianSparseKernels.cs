/*
 * Runs GPU kernels over a sparse voxel grid made of 4×4×4-cell bricks. A lock-free open-addressing
 * hash maps integer brick coordinates to dense brick indices, and every per-cell array is
 * addressed as brickIndex * 64 + localCell. Bricks are created around active mesh vertices and
 * then grown outward a face at a time into a solve list, and each solve brick's six face
 * neighbours are cached. Density is splatted from vertices and turned into pressure, which is
 * blurred and differentiated into cell velocities that are sampled back into per-vertex motion
 * accumulators. The hash slots and brick counter must be reset before insertion, and the neighbour
 * tables only see bricks that exist when they are built.
 */
using System;
using ILGPU;
using ILGPU.Algorithms;
using PainterlyExpansion.PainterlyTypes;

namespace PainterlyExpansion.PainterlyGPU
{
    public static class EulerianSparseKernels
    {
        /// <summary>
        /// Four cells per brick axis. BRICK_SHIFT and BRICK_MASK are log2(4) and 4 - 1, so a cell
        /// coordinate splits as c &gt;&gt; 2 (brick) and c &amp; 3 (local); all three must change
        /// together.
        /// </summary>
        public const int BRICK_DIM = 4;
        public const int BRICK_SHIFT = 2;
        public const int BRICK_MASK = 3;
        /// <summary>
        /// BRICK_DIM2 is the z stride inside a brick and BRICK_VOLUME the stride between bricks in
        /// every per-cell array. BRICK_VOL_SHIFT and BRICK_VOL_MASK split a flat per-solve-cell
        /// thread index into (solve list position, local cell).
        /// </summary>
        public const int BRICK_DIM2 = 16;
        public const int BRICK_VOLUME = 64;
        public const int BRICK_VOL_SHIFT = 6;
        public const int BRICK_VOL_MASK = 63;

        /// <summary>
        /// Floors rather than truncates, so negative grid coordinates land in the correct cell:
        /// -0.3 gives -1, whereas a plain cast would give 0.
        /// </summary>
        private static Int32 FloorToInt(Single v)
        {
            return (Int32)XMath.Floor(v);
        }

        /// <summary>
        /// Spreads a brick coordinate over 32 bits by multiplying each axis by a large constant and
        /// XOR-ing the results. The products wrap on overflow, and callers keep only the bits under
        /// hashMask.
        /// </summary>
        private static UInt32 HashInt3(Int32 x, Int32 y, Int32 z)
        {
            UInt32 h = (UInt32)x * 73856093u;
            h ^= (UInt32)(y * 19349663);
            UInt32 uz = (UInt32)(z * 83492791);
            h ^= uz;
            return h;
        }

        /// <summary>
        /// The arithmetic shift floors, so cell 5 maps to brick 1 and cell -1 maps to brick -1.
        /// CellToLocal then gives 0..3, for example -1 - (-1 &lt;&lt; 2) = 3. LocalToLinear is
        /// x-fastest: (1,3,2) → 1 + 4 * (3 + 4 * 2) = 45.
        /// </summary>
        private static Int32 CellToBrick(Int32 c) => c >> BRICK_SHIFT;
        private static Int32 CellToLocal(Int32 c, Int32 b) => c - (b << BRICK_SHIFT);
        private static Int32 LocalToLinear(Int32 lx, Int32 ly, Int32 lz) => lx + BRICK_DIM * (ly + BRICK_DIM * lz);

        /// <summary>
        /// Read-only lookup by linear probing from the hashed slot. A slot holds HashEmpty,
        /// HashLocked, or a brick index plus one. Reaching an empty slot ends the search, because
        /// an insert claims the first empty slot on its chain. A locked slot is skipped, so a brick
        /// still being inserted by another thread reads as absent. hashMask is used as table size
        /// minus one, which bounds the search to hashMask + 1 probes and returns -1 on a full
        /// table.
        /// </summary>
        private static Int32 FindBrickIndex(
            Int32 bx, Int32 by, Int32 bz,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX, ArrayView<Int32> brickY, ArrayView<Int32> brickZ,
            Int32 hashMask)
        {
            UInt32 hv = HashInt3(bx, by, bz);
            Int32 slot = (Int32)(hv & (UInt32)hashMask);

            for (Int32 probe = 0; probe <= hashMask; probe++)
            {
                Int32 s = (slot + probe) & hashMask;
                Int32 v = hashSlots[s];

                if (v == EulerianSparseGridConfig.HashEmpty)
                    return -1;

                if (v == EulerianSparseGridConfig.HashLocked)
                    continue;

                // Undo the plus-one encoding, then compare the stored key, because different
                // coordinates can share a probe chain.
                Int32 bi = v - 1;
                if (brickX[bi] == bx && brickY[bi] == by && brickZ[bi] == bz)
                    return bi;
            }

            return -1;
        }

        /// <summary>
        /// Finds the brick for a coordinate or creates it. insertedFlag is 1 only for the thread
        /// that created it, which lets callers append each new brick to a list exactly once even
        /// when many threads request the same coordinate concurrently. Returns -1 when capacity is
        /// exhausted or no slot matches after a full cycle.
        /// </summary>
        private static Int32 GetOrCreateBrickIndex(
            Int32 bx, Int32 by, Int32 bz,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX, ArrayView<Int32> brickY, ArrayView<Int32> brickZ,
            ArrayView<Int32> brickCount,
            Int32 hashMask, Int32 maxBricks,
            out Int32 insertedFlag)
        {
            // Cleared up front so that the "already present" and failure returns both report no
            // insertion.
            insertedFlag = 0;

            UInt32 hv = HashInt3(bx, by, bz);
            Int32 slot = (Int32)(hv & (UInt32)hashMask);

            for (Int32 probe = 0; probe <= hashMask; probe++)
            {
                Int32 s = (slot + probe) & hashMask;
                Int32 old = hashSlots[s];

                if (old == EulerianSparseGridConfig.HashEmpty)
                {
                    // Claims an empty slot by switching it to HashLocked. Only one thread can win
                    // the exchange for a given slot.
                    Int32 prev = Atomic.CompareExchange(
                        ref hashSlots[s],
                        EulerianSparseGridConfig.HashEmpty,
                        EulerianSparseGridConfig.HashLocked);

                    if (prev == EulerianSparseGridConfig.HashEmpty)
                    {
                        // The brick index comes from a global atomic counter, so indices are dense
                        // in creation order.
                        Int32 bi = Atomic.Add(ref brickCount[0], 1);

                        // On overflow the slot goes back to empty and the lookup fails. The
                        // counter keeps its incremented value, so brickCount[0] can end above
                        // maxBricks.
                        if (bi >= maxBricks)
                        {
                            hashSlots[s] = EulerianSparseGridConfig.HashEmpty;
                            return -1;
                        }

                        // The key is stored before the slot changes from locked to bi + 1, so in
                        // this thread's order the slot names a brick only after its coordinates
                        // are written.
                        brickX[bi] = bx;
                        brickY[bi] = by;
                        brickZ[bi] = bz;
                        hashSlots[s] = bi + 1;
                        insertedFlag = 1;
                        return bi;
                    }

                    // The exchange was lost. Decrementing offsets the loop's increment, so the
                    // same slot is read again; another thread may have just put this very key
                    // there.
                    probe--;
                    continue;
                }

                // Another thread is mid-insert in this slot, and it may be inserting the same key.
                // Skipping ahead could create a duplicate brick, so the slot is re-read until it
                // resolves.
                if (old == EulerianSparseGridConfig.HashLocked)
                {
                    probe--;
                    continue;
                }

                // An occupied slot with a different key moves on to the next slot.
                Int32 idx = old - 1;
                if (brickX[idx] == bx && brickY[idx] == by && brickZ[idx] == bz)
                    return idx;
            }

            return -1;
        }

        /// <summary>
        /// Reads one cell's pressure at global cell coordinates. A cell whose brick is not in the
        /// hash reads as 0. Example: cell (5,-1,2) → brick (1,-1,0), local (1,3,2), offset bi * 64
        /// + 45.
        /// </summary>
        private static Single GetPressureCell(
            Int32 cx, Int32 cy, Int32 cz,
            ArrayView<Single> pressure,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX, ArrayView<Int32> brickY, ArrayView<Int32> brickZ,
            Int32 hashMask)
        {
            Int32 bx = CellToBrick(cx);
            Int32 by = CellToBrick(cy);
            Int32 bz = CellToBrick(cz);

            Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
            if (bi < 0) return 0f;

            Int32 lx = CellToLocal(cx, bx);
            Int32 ly = CellToLocal(cy, by);
            Int32 lz = CellToLocal(cz, bz);

            Int32 li = LocalToLinear(lx, ly, lz);
            return pressure[bi * BRICK_VOLUME + li];
        }

        /// <summary>
        /// Same lookup as GetPressureCell, for any per-cell float field; a missing brick yields 0.
        /// </summary>
        private static Single GetCellField(
            Int32 cx, Int32 cy, Int32 cz,
            ArrayView<Single> field,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX, ArrayView<Int32> brickY, ArrayView<Int32> brickZ,
            Int32 hashMask)
        {
            Int32 bx = CellToBrick(cx);
            Int32 by = CellToBrick(cy);
            Int32 bz = CellToBrick(cz);

            Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
            if (bi < 0) return 0f;

            Int32 lx = CellToLocal(cx, bx);
            Int32 ly = CellToLocal(cy, by);
            Int32 lz = CellToLocal(cz, bz);

            Int32 li = LocalToLinear(lx, ly, lz);
            return field[bi * BRICK_VOLUME + li];
        }

        /// <summary>
        /// Returns the flat per-cell offset instead of a value, or -1 when the brick is absent.
        /// Callers can then skip a missing cell and read several fields at the same offset.
        /// </summary>
        private static Int32 GetCellIndex(
            Int32 cx, Int32 cy, Int32 cz,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX, ArrayView<Int32> brickY, ArrayView<Int32> brickZ,
            Int32 hashMask)
        {
            Int32 bx = CellToBrick(cx);
            Int32 by = CellToBrick(cy);
            Int32 bz = CellToBrick(cz);

            Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
            if (bi < 0) return -1;

            Int32 lx = CellToLocal(cx, bx);
            Int32 ly = CellToLocal(cy, by);
            Int32 lz = CellToLocal(cz, bz);

            Int32 li = LocalToLinear(lx, ly, lz);
            return bi * BRICK_VOLUME + li;
        }

        /// <summary>
        /// Trilinear interpolation at grid coordinates whose integer values are cell centres.
        /// Missing cells contribute 0 but keep their weight, so values fade toward zero near the
        /// edge of the allocated bricks. Example: gx = 2.25 gives cells 2 and 3 with x-weights 0.75
        /// and 0.25.
        /// </summary>
        private static Single TrilinearSampleSparse(
            ArrayView<Single> field,
            Single gx, Single gy, Single gz,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX, ArrayView<Int32> brickY, ArrayView<Int32> brickZ,
            Int32 hashMask)
        {
            Int32 xI = FloorToInt(gx);
            Int32 yI = FloorToInt(gy);
            Int32 zI = FloorToInt(gz);

            Single tx = gx - xI;
            Single ty = gy - yI;
            Single tz = gz - zI;

            Int32 xI1 = xI + 1;
            Int32 yI1 = yI + 1;
            Int32 zI1 = zI + 1;

            Single w000 = (1f - tx) * (1f - ty) * (1f - tz);
            Single w100 = tx * (1f - ty) * (1f - tz);
            Single w010 = (1f - tx) * ty * (1f - tz);
            Single w110 = tx * ty * (1f - tz);

            Single w001 = (1f - tx) * (1f - ty) * tz;
            Single w101 = tx * (1f - ty) * tz;
            Single w011 = (1f - tx) * ty * tz;
            Single w111 = tx * ty * tz;

            Single v000 = GetCellField(xI, yI, zI, field, hashSlots, brickX, brickY, brickZ, hashMask);
            Single v100 = GetCellField(xI1, yI, zI, field, hashSlots, brickX, brickY, brickZ, hashMask);
            Single v010 = GetCellField(xI, yI1, zI, field, hashSlots, brickX, brickY, brickZ, hashMask);
            Single v110 = GetCellField(xI1, yI1, zI, field, hashSlots, brickX, brickY, brickZ, hashMask);

            Single v001 = GetCellField(xI, yI, zI1, field, hashSlots, brickX, brickY, brickZ, hashMask);
            Single v101 = GetCellField(xI1, yI, zI1, field, hashSlots, brickX, brickY, brickZ, hashMask);
            Single v011 = GetCellField(xI, yI1, zI1, field, hashSlots, brickX, brickY, brickZ, hashMask);
            Single v111 = GetCellField(xI1, yI1, zI1, field, hashSlots, brickX, brickY, brickZ, hashMask);

            return
                v000 * w000 + v100 * w100 + v010 * w010 + v110 * w110 +
                v001 * w001 + v101 * w101 + v011 * w011 + v111 * w111;
        }

        // ------------------------------------------------------------
        // Reset / hash / frontier
        // ------------------------------------------------------------
        public static void ClearHash(Index1D i, ArrayView<Int32> hashSlots)
        {
            // One thread per slot; the launch must cover all hashMask + 1 slots before any insert
            // kernel runs.
            hashSlots[i] = EulerianSparseGridConfig.HashEmpty;
        }

        /// <summary>
        /// One thread per active vertex. It zeroes the accumulators that the Sample…Add kernels
        /// later add into.
        /// </summary>
        public static void ClearMotionVectorsAndWeights(Index1D i,
            ArrayView<Int32> activeIndices,
            ArrayView<Vector3> motion,
            ArrayView<Single> weights)
        {
            Int32 vi = activeIndices[i];
            motion[vi] = new Vector3(0, 0, 0);
            weights[vi] = 0f;
        }

        /// <summary>
        /// One thread per element; the launch length sets how much of the buffer is zeroed.
        /// </summary>
        public static void ClearIntBuffer(Index1D i, ArrayView<Int32> buffer)
        {
            buffer[i] = 0;
        }

        /// <summary>
        /// Writes tagValue for each brick in a list, indexed by brick index rather than list
        /// position. Negative entries are skipped. When a brick is tagged by several launches, the
        /// last one wins. BuildBrickWireBoxes reads these tags.
        /// </summary>
        public static void MarkBrickTags(Index1D i, ArrayView<Int32> brickList, ArrayView<Int32> brickTags, Int32 tagValue)
        {
            Int32 bi = brickList[i];
            if (bi < 0) return;
            brickTags[bi] = tagValue;
        }

        /// <summary>
        /// One thread per list entry. Each thread emits a brick's 12 box edges as a line list of 24
        /// vertices, starting at vertex listIdx * 24. The buffers therefore need 72 floats
        /// (positions, normals) and 96 floats (colours) per entry. A negative entry leaves its 24
        /// vertices unwritten.
        /// </summary>
        public static void BuildBrickWireBoxes(
            Index1D listIdx,
            ArrayView<Int32> brickList,
            ArrayView<Int32> brickTags,
            ArrayView<Int32> brickX,
            ArrayView<Int32> brickY,
            ArrayView<Int32> brickZ,
            EulerianSparseGridConfig cfg,
            Single inflate,
            Vector3 activeColor,
            Vector3 solveColor,
            ArrayView<Single> outPos,
            ArrayView<Single> outNrm,
            ArrayView<Single> outCol)
        {
            Int32 bi = brickList[listIdx];
            if (bi < 0) return;

            Int32 tag = brickTags[bi];
            // TagActive selects activeColor at full alpha. Any other tag value selects solveColor
            // at alpha 0.35.
            Single r = tag == EulerianSparseGridConfig.TagActive ? activeColor.X : solveColor.X;
            Single g = tag == EulerianSparseGridConfig.TagActive ? activeColor.Y : solveColor.Y;
            Single b = tag == EulerianSparseGridConfig.TagActive ? activeColor.Z : solveColor.Z;
            Single a = tag == EulerianSparseGridConfig.TagActive ? 1.0f : 0.35f;

            // Brick b along an axis spans Origin + b * 4 * CellSize, and inflate pushes every face
            // outward. Example: CellSize 0.5, brick x 2, inflate 0.01 → minX = Origin.X + 3.99,
            // maxX = minX + 2.02.
            Single brickWorldSize = cfg.CellSize * BRICK_DIM;

            Single minX = cfg.Origin.X + (Single)brickX[bi] * brickWorldSize - inflate;
            Single minY = cfg.Origin.Y + (Single)brickY[bi] * brickWorldSize - inflate;
            Single minZ = cfg.Origin.Z + (Single)brickZ[bi] * brickWorldSize - inflate;

            Single maxX = minX + brickWorldSize + 2f * inflate;
            Single maxY = minY + brickWorldSize + 2f * inflate;
            Single maxZ = minZ + brickWorldSize + 2f * inflate;

            F3 c000 = new F3(minX, minY, minZ);
            F3 c100 = new F3(maxX, minY, minZ);
            F3 c110 = new F3(maxX, maxY, minZ);
            F3 c010 = new F3(minX, maxY, minZ);

            F3 c001 = new F3(minX, minY, maxZ);
            F3 c101 = new F3(maxX, minY, maxZ);
            F3 c111 = new F3(maxX, maxY, maxZ);
            F3 c011 = new F3(minX, maxY, maxZ);

            Int32 v0 = listIdx * 24;

            // The first four edges trace the min-Z face, the next four the max-Z face, and the
            // last four join them along Z.
            WriteEdge(v0 + 0, c000, c100, r, g, b, a, outPos, outNrm, outCol);
            WriteEdge(v0 + 2, c100, c110, r, g, b, a, outPos, outNrm, outCol);
            WriteEdge(v0 + 4, c110, c010, r, g, b, a, outPos, outNrm, outCol);
            WriteEdge(v0 + 6, c010, c000, r, g, b, a, outPos, outNrm, outCol);

            WriteEdge(v0 + 8, c001, c101, r, g, b, a, outPos, outNrm, outCol);
            WriteEdge(v0 + 10, c101, c111, r, g, b, a, outPos, outNrm, outCol);
            WriteEdge(v0 + 12, c111, c011, r, g, b, a, outPos, outNrm, outCol);
            WriteEdge(v0 + 14, c011, c001, r, g, b, a, outPos, outNrm, outCol);

            WriteEdge(v0 + 16, c000, c001, r, g, b, a, outPos, outNrm, outCol);
            WriteEdge(v0 + 18, c100, c101, r, g, b, a, outPos, outNrm, outCol);
            WriteEdge(v0 + 20, c110, c111, r, g, b, a, outPos, outNrm, outCol);
            WriteEdge(v0 + 22, c010, c011, r, g, b, a, outPos, outNrm, outCol);
        }

        /// <summary>
        /// An edge is two consecutive vertices, v0 and v0 + 1, of the line list.
        /// </summary>
        private static void WriteEdge(
            Int32 v0,
            F3 a,
            F3 b,
            Single r, Single g, Single bb, Single alpha,
            ArrayView<Single> outPos,
            ArrayView<Single> outNrm,
            ArrayView<Single> outCol)
        {
            WriteVertex(v0, a, r, g, bb, alpha, outPos, outNrm, outCol);
            WriteVertex(v0 + 1, b, r, g, bb, alpha, outPos, outNrm, outCol);
        }

        /// <summary>
        /// Positions and normals use a stride of 3 floats per vertex, colours a stride of 4. Every
        /// normal is the constant (0,0,1).
        /// </summary>
        private static void WriteVertex(
            Int32 v,
            F3 p,
            Single r, Single g, Single bb, Single alpha,
            ArrayView<Single> outPos,
            ArrayView<Single> outNrm,
            ArrayView<Single> outCol)
        {
            Int32 pi = v * 3;
            outPos[pi + 0] = p.X;
            outPos[pi + 1] = p.Y;
            outPos[pi + 2] = p.Z;

            outNrm[pi + 0] = 0f;
            outNrm[pi + 1] = 0f;
            outNrm[pi + 2] = 1f;

            Int32 ci = v * 4;
            outCol[ci + 0] = r;
            outCol[ci + 1] = g;
            outCol[ci + 2] = bb;
            outCol[ci + 3] = alpha;
        }

        /// <summary>
        /// Creates or finds a brick. Only the thread that created it appends it to activeBricks, so
        /// each brick appears there at most once per hash lifetime. Appends past maxBricks are
        /// dropped, though activeBrickCount[0] still counts them.
        /// </summary>
        private static void TryInsertActiveBrick(
            Int32 bx, Int32 by, Int32 bz,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX, ArrayView<Int32> brickY, ArrayView<Int32> brickZ,
            ArrayView<Int32> brickCount,
            ArrayView<Int32> activeBricks,
            ArrayView<Int32> activeBrickCount,
            Int32 hashMask, Int32 maxBricks)
        {
            Int32 inserted;
            Int32 bi = GetOrCreateBrickIndex(
                bx, by, bz,
                hashSlots,
                brickX, brickY, brickZ,
                brickCount,
                hashMask, maxBricks,
                out inserted);

            if (inserted == 1 && bi >= 0)
            {
                Int32 outIdx = Atomic.Add(ref activeBrickCount[0], 1);
                if (outIdx < maxBricks)
                    activeBricks[outIdx] = bi;
            }
        }

        /// <summary>
        /// One thread per active vertex. Allocates every brick touched by the vertex's 2×2×2
        /// trilinear cell stencil, which is what DepositDensityTrilinearSparse and
        /// SampleCellVelocityToVerticesAddSparse read. The stencil spans at most two bricks per
        /// axis, so eight brick combinations cover it. When both cells share a brick, the repeated
        /// calls only find that brick again.
        /// </summary>
        public static void InsertBricksFromActiveVerts(
            Index1D i,
            ArrayView<Int32> activeIndices,
            ArrayView<Vector3> verts,
            EulerianSparseGridConfig cfg,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX,
            ArrayView<Int32> brickY,
            ArrayView<Int32> brickZ,
            ArrayView<Int32> brickCount,
            ArrayView<Int32> activeBricks,
            ArrayView<Int32> activeBrickCount,
            Int32 hashMask,
            Int32 maxBricks)
        {
            Int32 vi = activeIndices[i];
            Vector3 p = verts[vi];

            // Cell c's centre is at Origin + (c + 0.5) * CellSize. Subtracting 0.5 makes integer
            // values land on centres, so a point 1.5 cells from the origin maps to exactly 1.0.
            Single fx = (p.X - cfg.Origin.X) * cfg.InvCellSize - 0.5f;
            Single fy = (p.Y - cfg.Origin.Y) * cfg.InvCellSize - 0.5f;
            Single fz = (p.Z - cfg.Origin.Z) * cfg.InvCellSize - 0.5f;

            Int32 xI = FloorToInt(fx);
            Int32 yI = FloorToInt(fy);
            Int32 zI = FloorToInt(fz);

            Int32 xI1 = xI + 1;
            Int32 yI1 = yI + 1;
            Int32 zI1 = zI + 1;

            // Example: fx = 3.7 → cells 3 and 4 → bricks 0 and 1. fx = 1.2 → cells 1 and 2, both
            // in brick 0.
            Int32 b000x = CellToBrick(xI);
            Int32 b000y = CellToBrick(yI);
            Int32 b000z = CellToBrick(zI);

            Int32 b100x = CellToBrick(xI1);
            Int32 b010y = CellToBrick(yI1);
            Int32 b001z = CellToBrick(zI1);

            TryInsertActiveBrick(b000x, b000y, b000z, hashSlots, brickX, brickY, brickZ, brickCount, activeBricks, activeBrickCount, hashMask, maxBricks);
            TryInsertActiveBrick(b100x, b000y, b000z, hashSlots, brickX, brickY, brickZ, brickCount, activeBricks, activeBrickCount, hashMask, maxBricks);
            TryInsertActiveBrick(b000x, b010y, b000z, hashSlots, brickX, brickY, brickZ, brickCount, activeBricks, activeBrickCount, hashMask, maxBricks);
            TryInsertActiveBrick(b100x, b010y, b000z, hashSlots, brickX, brickY, brickZ, brickCount, activeBricks, activeBrickCount, hashMask, maxBricks);

            TryInsertActiveBrick(b000x, b000y, b001z, hashSlots, brickX, brickY, brickZ, brickCount, activeBricks, activeBrickCount, hashMask, maxBricks);
            TryInsertActiveBrick(b100x, b000y, b001z, hashSlots, brickX, brickY, brickZ, brickCount, activeBricks, activeBrickCount, hashMask, maxBricks);
            TryInsertActiveBrick(b000x, b010y, b001z, hashSlots, brickX, brickY, brickZ, brickCount, activeBricks, activeBrickCount, hashMask, maxBricks);
            TryInsertActiveBrick(b100x, b010y, b001z, hashSlots, brickX, brickY, brickZ, brickCount, activeBricks, activeBrickCount, hashMask, maxBricks);
        }

        /// <summary>
        /// One thread per element; dst must be at least as long as the launch.
        /// </summary>
        public static void CopyIntList(Index1D i, ArrayView<Int32> src, ArrayView<Int32> dst)
        {
            dst[i] = src[i];
        }

        /// <summary>
        /// One thread per frontier brick. Creates the brick's six face neighbours. Each neighbour
        /// this thread actually creates is appended to both solveBricks and frontierOut, while
        /// existing bricks are left alone, so a brick is listed at most once. Running the kernel
        /// again with frontierOut as the next frontierIn adds one more layer. Counters can pass
        /// maxBricks, and the writes past it are skipped.
        /// </summary>
        public static void ExpandFrontier6(
            Index1D i,
            ArrayView<Int32> frontierIn,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX, ArrayView<Int32> brickY, ArrayView<Int32> brickZ,
            ArrayView<Int32> brickCount,
            ArrayView<Int32> solveBricks, ArrayView<Int32> solveBrickCount,
            ArrayView<Int32> frontierOut, ArrayView<Int32> frontierOutCount,
            Int32 hashMask, Int32 maxBricks)
        {
            Int32 bi = frontierIn[i];
            Int32 x = brickX[bi];
            Int32 y = brickY[bi];
            Int32 z = brickZ[bi];

            Int32 inserted;
            Int32 nb;

            // The six blocks below differ only in the neighbour offset: -X, +X, -Y, +Y, -Z, +Z.
            nb = GetOrCreateBrickIndex(x - 1, y, z, hashSlots, brickX, brickY, brickZ, brickCount, hashMask, maxBricks, out inserted);
            if (inserted == 1 && nb >= 0)
            {
                Int32 a = Atomic.Add(ref solveBrickCount[0], 1);
                if (a < maxBricks) solveBricks[a] = nb;

                Int32 f = Atomic.Add(ref frontierOutCount[0], 1);
                if (f < maxBricks) frontierOut[f] = nb;
            }

            nb = GetOrCreateBrickIndex(x + 1, y, z, hashSlots, brickX, brickY, brickZ, brickCount, hashMask, maxBricks, out inserted);
            if (inserted == 1 && nb >= 0)
            {
                Int32 a = Atomic.Add(ref solveBrickCount[0], 1);
                if (a < maxBricks) solveBricks[a] = nb;

                Int32 f = Atomic.Add(ref frontierOutCount[0], 1);
                if (f < maxBricks) frontierOut[f] = nb;
            }

            nb = GetOrCreateBrickIndex(x, y - 1, z, hashSlots, brickX, brickY, brickZ, brickCount, hashMask, maxBricks, out inserted);
            if (inserted == 1 && nb >= 0)
            {
                Int32 a = Atomic.Add(ref solveBrickCount[0], 1);
                if (a < maxBricks) solveBricks[a] = nb;

                Int32 f = Atomic.Add(ref frontierOutCount[0], 1);
                if (f < maxBricks) frontierOut[f] = nb;
            }

            nb = GetOrCreateBrickIndex(x, y + 1, z, hashSlots, brickX, brickY, brickZ, brickCount, hashMask, maxBricks, out inserted);
            if (inserted == 1 && nb >= 0)
            {
                Int32 a = Atomic.Add(ref solveBrickCount[0], 1);
                if (a < maxBricks) solveBricks[a] = nb;

                Int32 f = Atomic.Add(ref frontierOutCount[0], 1);
                if (f < maxBricks) frontierOut[f] = nb;
            }

            nb = GetOrCreateBrickIndex(x, y, z - 1, hashSlots, brickX, brickY, brickZ, brickCount, hashMask, maxBricks, out inserted);
            if (inserted == 1 && nb >= 0)
            {
                Int32 a = Atomic.Add(ref solveBrickCount[0], 1);
                if (a < maxBricks) solveBricks[a] = nb;

                Int32 f = Atomic.Add(ref frontierOutCount[0], 1);
                if (f < maxBricks) frontierOut[f] = nb;
            }

            nb = GetOrCreateBrickIndex(x, y, z + 1, hashSlots, brickX, brickY, brickZ, brickCount, hashMask, maxBricks, out inserted);
            if (inserted == 1 && nb >= 0)
            {
                Int32 a = Atomic.Add(ref solveBrickCount[0], 1);
                if (a < maxBricks) solveBricks[a] = nb;

                Int32 f = Atomic.Add(ref frontierOutCount[0], 1);
                if (f < maxBricks) frontierOut[f] = nb;
            }
        }

        /// <summary>
        /// One thread per solve list position. Caches the six face neighbour brick indices, with -1
        /// for absent, indexed by position i rather than by brick index. It must run after all
        /// bricks exist, and solveBricks must keep its order while the blur and gradient kernels
        /// use these tables.
        /// </summary>
        public static void BuildSolveNeighbours(
            Index1D i,
            ArrayView<Int32> solveBricks,
            ArrayView<Int32> brickX, ArrayView<Int32> brickY, ArrayView<Int32> brickZ,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> nbrXm, ArrayView<Int32> nbrXp,
            ArrayView<Int32> nbrYm, ArrayView<Int32> nbrYp,
            ArrayView<Int32> nbrZm, ArrayView<Int32> nbrZp,
            Int32 hashMask)
        {
            Int32 bi = solveBricks[i];
            Int32 x = brickX[bi];
            Int32 y = brickY[bi];
            Int32 z = brickZ[bi];

            nbrXm[i] = FindBrickIndex(x - 1, y, z, hashSlots, brickX, brickY, brickZ, hashMask);
            nbrXp[i] = FindBrickIndex(x + 1, y, z, hashSlots, brickX, brickY, brickZ, hashMask);
            nbrYm[i] = FindBrickIndex(x, y - 1, z, hashSlots, brickX, brickY, brickZ, hashMask);
            nbrYp[i] = FindBrickIndex(x, y + 1, z, hashSlots, brickX, brickY, brickZ, hashMask);
            nbrZm[i] = FindBrickIndex(x, y, z - 1, hashSlots, brickX, brickY, brickZ, hashMask);
            nbrZp[i] = FindBrickIndex(x, y, z + 1, hashSlots, brickX, brickY, brickZ, hashMask);
        }

        // ------------------------------------------------------------
        // Density / pressure / projection
        // ------------------------------------------------------------
        public static void ClearSolveCells(
            Index1D solveCellIndex,
            ArrayView<Int32> solveBricks,
            ArrayView<Single> density,
            ArrayView<Single> pA,
            ArrayView<Single> pB,
            ArrayView<Single> velX,
            ArrayView<Single> velY,
            ArrayView<Single> velZ)
        {
            // Launch size is solve count * 64. Example: solveCellIndex 130 → list position 2,
            // local cell 2.
            Int32 solveListIdx = (Int32)solveCellIndex >> BRICK_VOL_SHIFT;
            Int32 localCell = (Int32)solveCellIndex & BRICK_VOL_MASK;
            Int32 bi = solveBricks[solveListIdx];
            Int32 off = bi * BRICK_VOLUME + localCell;

            density[off] = 0f;
            pA[off] = 0f;
            pB[off] = 0f;
            velX[off] = 0f;
            velY[off] = 0f;
            velZ[off] = 0f;
        }

        /// <summary>
        /// One thread per active vertex. Splats a unit mass over the eight surrounding cell centres
        /// with trilinear weights, so density approximates vertices per cell. The adds are atomic
        /// because many vertices hit the same cell. A weight whose brick is missing is dropped. A
        /// zero weight skips the hash lookup, which happens when a coordinate sits exactly on a
        /// centre. Example: fx = 2.25 sends x-factors 0.75 to cell 2 and 0.25 to cell 3.
        /// </summary>
        public static void DepositDensityTrilinearSparse(
            Index1D i,
            ArrayView<Int32> activeIndices,
            ArrayView<Vector3> verts,
            EulerianSparseGridConfig cfg,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX,
            ArrayView<Int32> brickY,
            ArrayView<Int32> brickZ,
            ArrayView<Single> density,
            Int32 hashMask)
        {
            Int32 vi = activeIndices[i];
            Vector3 p = verts[vi];

            Single fx = (p.X - cfg.Origin.X) * cfg.InvCellSize - 0.5f;
            Single fy = (p.Y - cfg.Origin.Y) * cfg.InvCellSize - 0.5f;
            Single fz = (p.Z - cfg.Origin.Z) * cfg.InvCellSize - 0.5f;

            Int32 xI = FloorToInt(fx);
            Int32 yI = FloorToInt(fy);
            Int32 zI = FloorToInt(fz);

            // Fractions lie in [0,1) because the floor is taken first, including for negative
            // coordinates: fx = -0.25 → xI = -1, tx = 0.75.
            Single tx = fx - xI;
            Single ty = fy - yI;
            Single tz = fz - zI;

            Int32 xI1 = xI + 1;
            Int32 yI1 = yI + 1;
            Int32 zI1 = zI + 1;

            Single w000 = (1f - tx) * (1f - ty) * (1f - tz);
            Single w100 = tx * (1f - ty) * (1f - tz);
            Single w010 = (1f - tx) * ty * (1f - tz);
            Single w110 = tx * ty * (1f - tz);

            Single w001 = (1f - tx) * (1f - ty) * tz;
            Single w101 = tx * (1f - ty) * tz;
            Single w011 = (1f - tx) * ty * tz;
            Single w111 = tx * ty * tz;

            Int32 x = xI, y = yI, z = zI;
            if (w000 != 0f)
            {
                Int32 bx = CellToBrick(x);
                Int32 by = CellToBrick(y);
                Int32 bz = CellToBrick(z);
                Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
                if (bi >= 0)
                {
                    Int32 lx = CellToLocal(x, bx);
                    Int32 ly = CellToLocal(y, by);
                    Int32 lz = CellToLocal(z, bz);
                    Int32 li = LocalToLinear(lx, ly, lz);
                    Atomic.Add(ref density[bi * BRICK_VOLUME + li], w000);
                }
            }

            x = xI1; y = yI; z = zI;
            if (w100 != 0f)
            {
                Int32 bx = CellToBrick(x);
                Int32 by = CellToBrick(y);
                Int32 bz = CellToBrick(z);
                Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
                if (bi >= 0)
                {
                    Int32 lx = CellToLocal(x, bx);
                    Int32 ly = CellToLocal(y, by);
                    Int32 lz = CellToLocal(z, bz);
                    Int32 li = LocalToLinear(lx, ly, lz);
                    Atomic.Add(ref density[bi * BRICK_VOLUME + li], w100);
                }
            }

            x = xI; y = yI1; z = zI;
            if (w010 != 0f)
            {
                Int32 bx = CellToBrick(x);
                Int32 by = CellToBrick(y);
                Int32 bz = CellToBrick(z);
                Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
                if (bi >= 0)
                {
                    Int32 lx = CellToLocal(x, bx);
                    Int32 ly = CellToLocal(y, by);
                    Int32 lz = CellToLocal(z, bz);
                    Int32 li = LocalToLinear(lx, ly, lz);
                    Atomic.Add(ref density[bi * BRICK_VOLUME + li], w010);
                }
            }

            x = xI1; y = yI1; z = zI;
            if (w110 != 0f)
            {
                Int32 bx = CellToBrick(x);
                Int32 by = CellToBrick(y);
                Int32 bz = CellToBrick(z);
                Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
                if (bi >= 0)
                {
                    Int32 lx = CellToLocal(x, bx);
                    Int32 ly = CellToLocal(y, by);
                    Int32 lz = CellToLocal(z, bz);
                    Int32 li = LocalToLinear(lx, ly, lz);
                    Atomic.Add(ref density[bi * BRICK_VOLUME + li], w110);
                }
            }

            x = xI; y = yI; z = zI1;
            if (w001 != 0f)
            {
                Int32 bx = CellToBrick(x);
                Int32 by = CellToBrick(y);
                Int32 bz = CellToBrick(z);
                Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
                if (bi >= 0)
                {
                    Int32 lx = CellToLocal(x, bx);
                    Int32 ly = CellToLocal(y, by);
                    Int32 lz = CellToLocal(z, bz);
                    Int32 li = LocalToLinear(lx, ly, lz);
                    Atomic.Add(ref density[bi * BRICK_VOLUME + li], w001);
                }
            }

            x = xI1; y = yI; z = zI1;
            if (w101 != 0f)
            {
                Int32 bx = CellToBrick(x);
                Int32 by = CellToBrick(y);
                Int32 bz = CellToBrick(z);
                Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
                if (bi >= 0)
                {
                    Int32 lx = CellToLocal(x, bx);
                    Int32 ly = CellToLocal(y, by);
                    Int32 lz = CellToLocal(z, bz);
                    Int32 li = LocalToLinear(lx, ly, lz);
                    Atomic.Add(ref density[bi * BRICK_VOLUME + li], w101);
                }
            }

            x = xI; y = yI1; z = zI1;
            if (w011 != 0f)
            {
                Int32 bx = CellToBrick(x);
                Int32 by = CellToBrick(y);
                Int32 bz = CellToBrick(z);
                Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
                if (bi >= 0)
                {
                    Int32 lx = CellToLocal(x, bx);
                    Int32 ly = CellToLocal(y, by);
                    Int32 lz = CellToLocal(z, bz);
                    Int32 li = LocalToLinear(lx, ly, lz);
                    Atomic.Add(ref density[bi * BRICK_VOLUME + li], w011);
                }
            }

            x = xI1; y = yI1; z = zI1;
            if (w111 != 0f)
            {
                Int32 bx = CellToBrick(x);
                Int32 by = CellToBrick(y);
                Int32 bz = CellToBrick(z);
                Int32 bi = FindBrickIndex(bx, by, bz, hashSlots, brickX, brickY, brickZ, hashMask);
                if (bi >= 0)
                {
                    Int32 lx = CellToLocal(x, bx);
                    Int32 ly = CellToLocal(y, by);
                    Int32 lz = CellToLocal(z, bz);
                    Int32 li = LocalToLinear(lx, ly, lz);
                    Atomic.Add(ref density[bi * BRICK_VOLUME + li], w111);
                }
            }
        }

        /// <summary>
        /// Pressure is the density above TargetCountPerCell, clamped at zero and scaled. Example:
        /// density 3.5, target 2, gain 0.1 → 0.15. Any cell at or below the target gets 0.
        /// </summary>
        public static void InitPressureFromDensitySparse(
            Index1D solveCellIndex,
            ArrayView<Int32> solveBricks,
            ArrayView<Single> density,
            ArrayView<Single> pA,
            EulerianSparseGridConfig cfg)
        {
            Int32 solveListIdx = (Int32)solveCellIndex >> BRICK_VOL_SHIFT;
            Int32 localCell = (Int32)solveCellIndex & BRICK_VOL_MASK;
            Int32 bi = solveBricks[solveListIdx];
            Int32 off = bi * BRICK_VOLUME + localCell;

            Single p = density[off] - cfg.TargetCountPerCell;
            if (p < 0f) p = 0f;
            pA[off] = p * cfg.PressureGain;
        }

        // ------------------------------------------------------------
        // Pressure blur (7-point) — brick halo via explicit neighbours
        // ------------------------------------------------------------
        public static void BlurPressure7Sparse(
            Index1D solveCellIndex,
            ArrayView<Int32> solveBricks,
            ArrayView<Single> pIn,
            ArrayView<Single> pOut,
            ArrayView<Int32> nbrXm, ArrayView<Int32> nbrXp,
            ArrayView<Int32> nbrYm, ArrayView<Int32> nbrYp,
            ArrayView<Int32> nbrZm, ArrayView<Int32> nbrZp)
        {
            Int32 solveListIdx = (Int32)solveCellIndex >> BRICK_VOL_SHIFT;
            Int32 localCell = (Int32)solveCellIndex & BRICK_VOL_MASK;
            Int32 bi = solveBricks[solveListIdx];
            Int32 off = bi * BRICK_VOLUME + localCell;

            // Unpacks the x-fastest local index. Example: 45 → lx 1, ly 3, lz 2.
            Int32 lx = localCell & BRICK_MASK;
            Int32 ly = (localCell >> BRICK_SHIFT) & BRICK_MASK;
            Int32 lz = localCell >> (2 * BRICK_SHIFT);

            Single c = pIn[off];
            Single l = 0f, r = 0f, d = 0f, u = 0f, bk = 0f, fw = 0f;

            // -X
            if (lx > 0) l = pIn[off - 1];
            else
            {
                Int32 nb = nbrXm[solveListIdx];
                // Crossing the -X face reads the neighbour brick's last column (x = 3) in the same
                // row and layer.
                if (nb >= 0) l = pIn[nb * BRICK_VOLUME + LocalToLinear(3, ly, lz)];
            }

            // +X
            if (lx < BRICK_DIM - 1) r = pIn[off + 1];
            else
            {
                Int32 nb = nbrXp[solveListIdx];
                if (nb >= 0) r = pIn[nb * BRICK_VOLUME + LocalToLinear(0, ly, lz)];
            }

            // -Y
            if (ly > 0) d = pIn[off - BRICK_DIM];
            else
            {
                Int32 nb = nbrYm[solveListIdx];
                if (nb >= 0) d = pIn[nb * BRICK_VOLUME + LocalToLinear(lx, 3, lz)];
            }

            // +Y
            if (ly < BRICK_DIM - 1) u = pIn[off + BRICK_DIM];
            else
            {
                Int32 nb = nbrYp[solveListIdx];
                if (nb >= 0) u = pIn[nb * BRICK_VOLUME + LocalToLinear(lx, 0, lz)];
            }

            // -Z
            if (lz > 0) bk = pIn[off - BRICK_DIM2];
            else
            {
                Int32 nb = nbrZm[solveListIdx];
                if (nb >= 0) bk = pIn[nb * BRICK_VOLUME + LocalToLinear(lx, ly, 3)];
            }

            // +Z
            if (lz < BRICK_DIM - 1) fw = pIn[off + BRICK_DIM2];
            else
            {
                Int32 nb = nbrZp[solveListIdx];
                if (nb >= 0) fw = pIn[nb * BRICK_VOLUME + LocalToLinear(lx, ly, 0)];
            }

            pOut[off] = (c + l + r + d + u + bk + fw) * (1f / 7f);
        }

        // ------------------------------------------------------------
        // Velocity from pressure gradient (brick halo via neighbours)
        // ------------------------------------------------------------
        public static void ComputeVelocityFromPressureGradientSparse(
            Index1D solveCellIndex,
            ArrayView<Int32> solveBricks,
            ArrayView<Single> pressure,
            ArrayView<Single> velX,
            ArrayView<Single> velY,
            ArrayView<Single> velZ,
            ArrayView<Int32> nbrXm, ArrayView<Int32> nbrXp,
            ArrayView<Int32> nbrYm, ArrayView<Int32> nbrYp,
            ArrayView<Int32> nbrZm, ArrayView<Int32> nbrZp,
            EulerianSparseGridConfig cfg)
        {
            Int32 solveListIdx = (Int32)solveCellIndex >> BRICK_VOL_SHIFT;
            Int32 localCell = (Int32)solveCellIndex & BRICK_VOL_MASK;
            Int32 bi = solveBricks[solveListIdx];
            Int32 off = bi * BRICK_VOLUME + localCell;

            Int32 lx = localCell & BRICK_MASK;
            Int32 ly = (localCell >> BRICK_SHIFT) & BRICK_MASK;
            Int32 lz = localCell >> (2 * BRICK_SHIFT);

            Single pxm = 0f, pxp = 0f, pym = 0f, pyp = 0f, pzm = 0f, pzp = 0f;

            // -X
            if (lx > 0) pxm = pressure[off - 1];
            else
            {
                Int32 nb = nbrXm[solveListIdx];
                if (nb >= 0) pxm = pressure[nb * BRICK_VOLUME + LocalToLinear(3, ly, lz)];
            }

            // +X
            if (lx < BRICK_DIM - 1) pxp = pressure[off + 1];
            else
            {
                Int32 nb = nbrXp[solveListIdx];
                if (nb >= 0) pxp = pressure[nb * BRICK_VOLUME + LocalToLinear(0, ly, lz)];
            }

            // -Y
            if (ly > 0) pym = pressure[off - BRICK_DIM];
            else
            {
                Int32 nb = nbrYm[solveListIdx];
                if (nb >= 0) pym = pressure[nb * BRICK_VOLUME + LocalToLinear(lx, 3, lz)];
            }

            // +Y
            if (ly < BRICK_DIM - 1) pyp = pressure[off + BRICK_DIM];
            else
            {
                Int32 nb = nbrYp[solveListIdx];
                if (nb >= 0) pyp = pressure[nb * BRICK_VOLUME + LocalToLinear(lx, 0, lz)];
            }

            // -Z
            if (lz > 0) pzm = pressure[off - BRICK_DIM2];
            else
            {
                Int32 nb = nbrZm[solveListIdx];
                if (nb >= 0) pzm = pressure[nb * BRICK_VOLUME + LocalToLinear(lx, ly, 3)];
            }

            // +Z
            if (lz < BRICK_DIM - 1) pzp = pressure[off + BRICK_DIM2];
            else
            {
                Int32 nb = nbrZp[solveListIdx];
                if (nb >= 0) pzp = pressure[nb * BRICK_VOLUME + LocalToLinear(lx, ly, 0)];
            }

            // 0.5 / CellSize is the 1 / (2 * dx) factor of the central difference.
            Single invDx = 0.5f * cfg.InvCellSize;

            Single dpx = (pxp - pxm) * invDx;
            Single dpy = (pyp - pym) * invDx;
            Single dpz = (pzp - pzm) * invDx;

            velX[off] = -dpx * cfg.GradientGain;
            velY[off] = -dpy * cfg.GradientGain;
            velZ[off] = -dpz * cfg.GradientGain;
        }

        // ------------------------------------------------------------
        // Vertex sampling (sparse-safe via GetCell at arbitrary voxel coords)
        // ------------------------------------------------------------
        public static void SampleCellVelocityToVerticesAddSparse(
            Index1D i,
            ArrayView<Int32> activeIndices,
            ArrayView<Vector3> verts,
            ArrayView<Vector3> motionVectors,
            ArrayView<Single> motionWeights,
            ArrayView<Single> velX,
            ArrayView<Single> velY,
            ArrayView<Single> velZ,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX,
            ArrayView<Int32> brickY,
            ArrayView<Int32> brickZ,
            EulerianSparseGridConfig cfg,
            Int32 hashMask)
        {
            Int32 vi = activeIndices[i];
            Vector3 p = verts[vi];

            Single fx = (p.X - cfg.Origin.X) * cfg.InvCellSize - 0.5f;
            Single fy = (p.Y - cfg.Origin.Y) * cfg.InvCellSize - 0.5f;
            Single fz = (p.Z - cfg.Origin.Z) * cfg.InvCellSize - 0.5f;

            Int32 xI = FloorToInt(fx);
            Int32 yI = FloorToInt(fy);
            Int32 zI = FloorToInt(fz);

            Single tx = fx - xI;
            Single ty = fy - yI;
            Single tz = fz - zI;

            Int32 xI1 = xI + 1;
            Int32 yI1 = yI + 1;
            Int32 zI1 = zI + 1;

            Single w000 = (1f - tx) * (1f - ty) * (1f - tz);
            Single w100 = tx * (1f - ty) * (1f - tz);
            Single w010 = (1f - tx) * ty * (1f - tz);
            Single w110 = tx * ty * (1f - tz);

            Single w001 = (1f - tx) * (1f - ty) * tz;
            Single w101 = tx * (1f - ty) * tz;
            Single w011 = (1f - tx) * ty * tz;
            Single w111 = tx * ty * tz;

            Int32 i000 = GetCellIndex(xI, yI, zI, hashSlots, brickX, brickY, brickZ, hashMask);
            Int32 i100 = GetCellIndex(xI1, yI, zI, hashSlots, brickX, brickY, brickZ, hashMask);
            Int32 i010 = GetCellIndex(xI, yI1, zI, hashSlots, brickX, brickY, brickZ, hashMask);
            Int32 i110 = GetCellIndex(xI1, yI1, zI, hashSlots, brickX, brickY, brickZ, hashMask);

            Int32 i001 = GetCellIndex(xI, yI, zI1, hashSlots, brickX, brickY, brickZ, hashMask);
            Int32 i101 = GetCellIndex(xI1, yI, zI1, hashSlots, brickX, brickY, brickZ, hashMask);
            Int32 i011 = GetCellIndex(xI, yI1, zI1, hashSlots, brickX, brickY, brickZ, hashMask);
            Int32 i111 = GetCellIndex(xI1, yI1, zI1, hashSlots, brickX, brickY, brickZ, hashMask);

            Single sx = 0f, sy = 0f, sz = 0f;

            if (i000 >= 0) { sx += velX[i000] * w000; sy += velY[i000] * w000; sz += velZ[i000] * w000; }
            if (i100 >= 0) { sx += velX[i100] * w100; sy += velY[i100] * w100; sz += velZ[i100] * w100; }
            if (i010 >= 0) { sx += velX[i010] * w010; sy += velY[i010] * w010; sz += velZ[i010] * w010; }
            if (i110 >= 0) { sx += velX[i110] * w110; sy += velY[i110] * w110; sz += velZ[i110] * w110; }
            if (i001 >= 0) { sx += velX[i001] * w001; sy += velY[i001] * w001; sz += velZ[i001] * w001; }
            if (i101 >= 0) { sx += velX[i101] * w101; sy += velY[i101] * w101; sz += velZ[i101] * w101; }
            if (i011 >= 0) { sx += velX[i011] * w011; sy += velY[i011] * w011; sz += velZ[i011] * w011; }
            if (i111 >= 0) { sx += velX[i111] * w111; sy += velY[i111] * w111; sz += velZ[i111] * w111; }

            Vector3 contrib = new Vector3(
                sx * cfg.VertexStrength,
                sy * cfg.VertexStrength,
                sz * cfg.VertexStrength);

            // A contribution with squared length at or below 1e-20 (length about 1e-10) is
            // ignored. Such a vertex gets no added weight, so motionWeights counts only passes
            // that actually moved it.
            Single mag2 = contrib.X * contrib.X + contrib.Y * contrib.Y + contrib.Z * contrib.Z;
            if (mag2 > 1e-20f)
            {
                motionVectors[vi] = motionVectors[vi] + contrib;
                motionWeights[vi] += 1.0f;
            }
        }

        /// <summary>
        /// Computes velocity for one vertex directly from the pressure field through hash lookups.
        /// It does not use the solve list or the neighbour tables, but applies the same gradient
        /// and gain as ComputeVelocityFromPressureGradientSparse at the vertex's cell. Undoing the
        /// -0.5 offset before flooring selects the cell that contains the vertex. Example: a point
        /// 2.9 cells from the origin gives fx = 2.4 and cx = 2. Accumulation follows the same
        /// threshold and one-index-per-vertex rule as the velocity sampler.
        /// </summary>
        public static void SamplePressureGradientToVerticesAdd(
            Index1D i,
            ArrayView<Int32> activeIndices,
            ArrayView<Vector3> verts,
            ArrayView<Vector3> motionVectors,
            ArrayView<Single> motionWeights,
            ArrayView<Single> pressure,
            ArrayView<Int32> hashSlots,
            ArrayView<Int32> brickX,
            ArrayView<Int32> brickY,
            ArrayView<Int32> brickZ,
            EulerianSparseGridConfig cfg,
            Int32 hashMask)
        {
            Int32 vi = activeIndices[i];
            Vector3 p = verts[vi];

            Single fx = (p.X - cfg.Origin.X) * cfg.InvCellSize - 0.5f;
            Single fy = (p.Y - cfg.Origin.Y) * cfg.InvCellSize - 0.5f;
            Single fz = (p.Z - cfg.Origin.Z) * cfg.InvCellSize - 0.5f;

            Int32 cx = FloorToInt(fx + 0.5f);
            Int32 cy = FloorToInt(fy + 0.5f);
            Int32 cz = FloorToInt(fz + 0.5f);

            Single pxm = GetPressureCell(cx - 1, cy, cz, pressure, hashSlots, brickX, brickY, brickZ, hashMask);
            Single pxp = GetPressureCell(cx + 1, cy, cz, pressure, hashSlots, brickX, brickY, brickZ, hashMask);
            Single pym = GetPressureCell(cx, cy - 1, cz, pressure, hashSlots, brickX, brickY, brickZ, hashMask);
            Single pyp = GetPressureCell(cx, cy + 1, cz, pressure, hashSlots, brickX, brickY, brickZ, hashMask);
            Single pzm = GetPressureCell(cx, cy, cz - 1, pressure, hashSlots, brickX, brickY, brickZ, hashMask);
            Single pzp = GetPressureCell(cx, cy, cz + 1, pressure, hashSlots, brickX, brickY, brickZ, hashMask);

            Single invDx = 0.5f * cfg.InvCellSize;
            Single dpx = (pxp - pxm) * invDx;
            Single dpy = (pyp - pym) * invDx;
            Single dpz = (pzp - pzm) * invDx;

            Single velX = -dpx * cfg.GradientGain;
            Single velY = -dpy * cfg.GradientGain;
            Single velZ = -dpz * cfg.GradientGain;

            Vector3 contrib = new Vector3(
                velX * cfg.VertexStrength,
                velY * cfg.VertexStrength,
                velZ * cfg.VertexStrength);

            Single mag2 = contrib.X * contrib.X + contrib.Y * contrib.Y + contrib.Z * contrib.Z;
            if (mag2 > 1e-20f)
            {
                motionVectors[vi] = motionVectors[vi] + contrib;
                motionWeights[vi] += 1.0f;
            }
        }
        /// <summary>
        /// Immutable corner position passed from BuildBrickWireBoxes through WriteEdge to
        /// WriteVertex.
        /// </summary>
        private readonly struct F3
        {
            public readonly Single X, Y, Z;
            public F3(Single x, Single y, Single z) { X = x; Y = y; Z = z; }
        }
    }
}
