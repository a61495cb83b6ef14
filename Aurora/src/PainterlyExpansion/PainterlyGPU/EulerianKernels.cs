/*
 * Moves mesh vertices along a coarse 3D grid. Each active vertex spreads a unit weight over its
 * eight nearest cell centres to build a density field. Cells with density are marked and the mark
 * is grown by one cell. Density above a per-cell target becomes pressure, which is box-blurred and
 * differentiated to give velocity pointing from crowded cells toward emptier ones. That velocity
 * is interpolated back at each vertex and accumulated into its motion vector. Cells are stored
 * x-fastest in one flat array, and ToLinear and FromLinear convert between the two forms.
 */
using ILGPU.Algorithms;

namespace PainterlyExpansion.PainterlyGPU
{
    using ILGPU;
    using ILGPU.Runtime;
    using PainterlyExpansion.PainterlyTypes;

    public static class EulerianKernels
    {
        /// <summary>
        /// True only when all three indices lie in [0, Dim-1] on their own axes.
        /// </summary>
        private static bool InBounds(int x, int y, int z, EulerianGridConfig cfg)
        {
            return !(x < 0 || y < 0 || z < 0 ||
                     x >= cfg.DimX || y >= cfg.DimY || z >= cfg.DimZ);
        }

        /// <summary>
        /// Example with DimX 4 and DimY 3: cell (1, 2, 1) maps to 1 + 4 * (2 + 3 * 1) = 21.
        /// </summary>
        private static int ToLinear(int x, int y, int z, EulerianGridConfig cfg)
        {
            return x + cfg.DimX * (y + cfg.DimY * z);
        }

        /// <summary>
        /// Inverse of ToLinear; for 21 with DimX 4 and DimY 3, slice is 12, so z = 1, rem = 9, y =
        /// 2 and x = 1.
        /// </summary>
        private static void FromLinear(int idx, EulerianGridConfig cfg, out int x, out int y, out int z)
        {
            int slice = cfg.DimX * cfg.DimY;
            z = idx / slice;
            int rem = idx - z * slice;
            y = rem / cfg.DimX;
            x = rem - y * cfg.DimX;
        }

        private static int ClampInt(int v, int min, int max)
        {
            return v < min ? min : (v > max ? max : v);
        }

        /// <summary>
        /// Floor rather than a plain int cast, so -0.5 becomes -1 instead of 0 and positions just
        /// below the origin fall outside the grid.
        /// </summary>
        private static int FloorToInt(float v)
        {
            return (int)XMath.Floor(v);
        }

        /// <summary>
        /// Returns -1 for positions outside the grid, so callers must check before indexing.
        /// </summary>
        private static int PositionToCellIndex(Vector3 p, EulerianGridConfig cfg)
        {
            int x = FloorToInt((p.X - cfg.Origin.X) * cfg.InvCellSize);
            int y = FloorToInt((p.Y - cfg.Origin.Y) * cfg.InvCellSize);
            int z = FloorToInt((p.Z - cfg.Origin.Z) * cfg.InvCellSize);
            if (!InBounds(x, y, z, cfg))
            {
                return -1;
            }
            return ToLinear(x, y, z, cfg);
        }

        /// <summary>
        /// Out-of-range neighbours read the nearest edge cell, so the boundary acts as if the edge
        /// value repeats outward.
        /// </summary>
        private static float GetPressure(ArrayView<float> p, int x, int y, int z, EulerianGridConfig cfg)
        {
            x = ClampInt(x, 0, cfg.DimX - 1);
            y = ClampInt(y, 0, cfg.DimY - 1);
            z = ClampInt(z, 0, cfg.DimZ - 1);
            return p[ToLinear(x, y, z, cfg)];
        }

        /// <summary>
        /// Coordinates are in cell-centre space, where integer values sit on cell centres.
        /// Fractions are taken before clamping, so a sample on the last cell still weights its
        /// duplicated neighbour. Example: gx = 2.25 gives x0 = 2 and fx = 0.25, blending 75% of
        /// cell 2 with 25% of cell 3 along x.
        /// </summary>
        private static float TrilinearSample(ArrayView<float> field, float gx, float gy, float gz, EulerianGridConfig cfg)
        {
            int x0 = FloorToInt(gx);
            int y0 = FloorToInt(gy);
            int z0 = FloorToInt(gz);

            float fx = gx - x0;
            float fy = gy - y0;
            float fz = gz - z0;

            int x1 = x0 + 1;
            int y1 = y0 + 1;
            int z1 = z0 + 1;

            x0 = ClampInt(x0, 0, cfg.DimX - 1);
            y0 = ClampInt(y0, 0, cfg.DimY - 1);
            z0 = ClampInt(z0, 0, cfg.DimZ - 1);

            x1 = ClampInt(x1, 0, cfg.DimX - 1);
            y1 = ClampInt(y1, 0, cfg.DimY - 1);
            z1 = ClampInt(z1, 0, cfg.DimZ - 1);

            float c000 = field[ToLinear(x0, y0, z0, cfg)];
            float c100 = field[ToLinear(x1, y0, z0, cfg)];
            float c010 = field[ToLinear(x0, y1, z0, cfg)];
            float c110 = field[ToLinear(x1, y1, z0, cfg)];
            float c001 = field[ToLinear(x0, y0, z1, cfg)];
            float c101 = field[ToLinear(x1, y0, z1, cfg)];
            float c011 = field[ToLinear(x0, y1, z1, cfg)];
            float c111 = field[ToLinear(x1, y1, z1, cfg)];

            float c00 = c000 + (c100 - c000) * fx;
            float c10 = c010 + (c110 - c010) * fx;
            float c01 = c001 + (c101 - c001) * fx;
            float c11 = c011 + (c111 - c011) * fx;

            float c0 = c00 + (c10 - c00) * fy;
            float c1 = c01 + (c11 - c01) * fy;

            return c0 + (c1 - c0) * fz;
        }

        /// <summary>
        /// All eight views are indexed by the same thread index, so each must be at least as long
        /// as the launch extent.
        /// </summary>
        public static void ClearGrid(
            Index1D i,
            ArrayView<float> density,
            ArrayView<int> maskA,
            ArrayView<int> maskB,
            ArrayView<float> pA,
            ArrayView<float> pB,
            ArrayView<float> vx,
            ArrayView<float> vy,
            ArrayView<float> vz)
        {
            density[i] = 0.0f;
            maskA[i] = 0;
            maskB[i] = 0;
            pA[i] = 0.0f;
            pB[i] = 0.0f;
            vx[i] = 0.0f;
            vy[i] = 0.0f;
            vz[i] = 0.0f;
        }

        // density = How many points influence each cell.
        public static void DepositDensityTrilinear(
            Index1D i,
            ArrayView<Vector3> verts,
            ArrayView<float> activeRange,
            ArrayView<float> cellDensity,
            EulerianGridConfig cfg)
        {
            // Vertices whose activeRange is at or below the threshold add nothing to the density.
            if (activeRange[i] <= cfg.ActiveThreshold)
            {
                return;
            }

            // The 0.5 shift puts cell centres on integer coordinates. With origin 0 and cell size
            // 1, a vertex at x = 1.5 gives gx = 1.0 and all its x-weight goes to cell 1. At x =
            // 2.0 it gives gx = 1.5 and the weight splits evenly between cells 1 and 2.
            float gx = (verts[i].X - cfg.Origin.X) * cfg.InvCellSize - 0.5f;
            float gy = (verts[i].Y - cfg.Origin.Y) * cfg.InvCellSize - 0.5f;
            float gz = (verts[i].Z - cfg.Origin.Z) * cfg.InvCellSize - 0.5f;

            // A vertex up to one cell outside the grid still reaches some in-range corners;
            // anything farther cannot touch a cell and is skipped.
            if (gx < -1.0f || gy < -1.0f || gz < -1.0f ||
                gx > cfg.DimX || gy > cfg.DimY || gz > cfg.DimZ)
            {
                return;
            }

            int x0 = FloorToInt(gx);
            int y0 = FloorToInt(gy);
            int z0 = FloorToInt(gz);

            float fx = gx - x0;
            float fy = gy - y0;
            float fz = gz - z0;

            int x1 = x0 + 1;
            int y1 = y0 + 1;
            int z1 = z0 + 1;

            // The eight weights sum to w, so each vertex adds at most 1 to the total density;
            // corners outside the grid simply lose their share.
            float w = 1.0f;

            float w000 = w * (1.0f - fx) * (1.0f - fy) * (1.0f - fz);
            float w100 = w * (fx) * (1.0f - fy) * (1.0f - fz);
            float w010 = w * (1.0f - fx) * (fy) * (1.0f - fz);
            float w110 = w * (fx) * (fy) * (1.0f - fz);
            float w001 = w * (1.0f - fx) * (1.0f - fy) * (fz);
            float w101 = w * (fx) * (1.0f - fy) * (fz);
            float w011 = w * (1.0f - fx) * (fy) * (fz);
            float w111 = w * (fx) * (fy) * (fz);

            // Atomic adds are required because many vertices can deposit into the same cell during
            // the same launch.
            if (InBounds(x0, y0, z0, cfg))
            {
                Atomic.Add(ref cellDensity[ToLinear(x0, y0, z0, cfg)], w000);
            }
            if (InBounds(x1, y0, z0, cfg))
            {
                Atomic.Add(ref cellDensity[ToLinear(x1, y0, z0, cfg)], w100);
            }
            if (InBounds(x0, y1, z0, cfg))
            {
                Atomic.Add(ref cellDensity[ToLinear(x0, y1, z0, cfg)], w010);
            }
            if (InBounds(x1, y1, z0, cfg))
            {
                Atomic.Add(ref cellDensity[ToLinear(x1, y1, z0, cfg)], w110);
            }
            if (InBounds(x0, y0, z1, cfg))
            {
                Atomic.Add(ref cellDensity[ToLinear(x0, y0, z1, cfg)], w001);
            }
            if (InBounds(x1, y0, z1, cfg))
            {
                Atomic.Add(ref cellDensity[ToLinear(x1, y0, z1, cfg)], w101);
            }
            if (InBounds(x0, y1, z1, cfg))
            {
                Atomic.Add(ref cellDensity[ToLinear(x0, y1, z1, cfg)], w011);
            }
            if (InBounds(x1, y1, z1, cfg))
            {
                Atomic.Add(ref cellDensity[ToLinear(x1, y1, z1, cfg)], w111);
            }
        }

        public static void BuildActiveMaskFromDensity(
            Index1D i,
            ArrayView<float> cellDensity,
            ArrayView<int> activeMask)
        {
            // The small epsilon keeps cells that received only a negligible float weight out of
            // the mask.
            activeMask[i] = cellDensity[i] > 0.000001f ? 1 : 0;
        }

        public static void DilateMask6(
            Index1D i,
            ArrayView<int> srcMask,
            ArrayView<int> dstMask,
            EulerianGridConfig cfg)
        {
            int x, y, z;
            FromLinear(i, cfg, out x, out y, out z);

            // Checks stop at the first nonzero neighbour. The boundary tests keep x - 1 at the
            // left edge from wrapping into the previous row.
            int acc = srcMask[i];

            if (acc == 0 && x > 0)
            {
                acc = srcMask[ToLinear(x - 1, y, z, cfg)];
            }
            if (acc == 0 && x < cfg.DimX - 1)
            {
                acc = srcMask[ToLinear(x + 1, y, z, cfg)];
            }
            if (acc == 0 && y > 0)
            {
                acc = srcMask[ToLinear(x, y - 1, z, cfg)];
            }
            if (acc == 0 && y < cfg.DimY - 1)
            {
                acc = srcMask[ToLinear(x, y + 1, z, cfg)];
            }
            if (acc == 0 && z > 0)
            {
                acc = srcMask[ToLinear(x, y, z - 1, cfg)];
            }
            if (acc == 0 && z < cfg.DimZ - 1)
            {
                acc = srcMask[ToLinear(x, y, z + 1, cfg)];
            }

            // Normalises any positive source value to 1, so the result is a strict 0/1 mask.
            dstMask[i] = acc > 0 ? 1 : 0;
        }

        public static void InitPressureFromDensity(
            Index1D i,
            ArrayView<float> cellDensity,
            ArrayView<int> solveMask,
            ArrayView<float> pressureOut,
            EulerianGridConfig cfg)
        {
            if (solveMask[i] == 0)
            {
                pressureOut[i] = 0.0f;
                return;
            }

            // Only density above the target produces pressure. With target 2, density 3.5 and gain
            // 0.5 the result is 0.75; at or below the target it is 0.
            float over = cellDensity[i] - cfg.TargetCountPerCell;
            if (over < 0.0f)
            {
                over = 0.0f;
            }

            pressureOut[i] = over * cfg.PressureGain;
        }

        public static void BlurPressure7(
            Index1D i,
            ArrayView<float> pIn,
            ArrayView<float> pOut,
            ArrayView<int> solveMask,
            EulerianGridConfig cfg)
        {
            // Masked-out cells are forced to zero so stale values in the output buffer do not
            // survive.
            if (solveMask[i] == 0)
            {
                pOut[i] = 0.0f;
                return;
            }

            int x, y, z;
            FromLinear(i, cfg, out x, out y, out z);

            // A seven-point average of the cell and its six face neighbours. At an edge, the
            // clamped read returns the cell itself, so its own value counts twice.
            float c = pIn[i];
            float px = GetPressure(pIn, x - 1, y, z, cfg);
            float mx = GetPressure(pIn, x + 1, y, z, cfg);
            float py = GetPressure(pIn, x, y - 1, z, cfg);
            float my = GetPressure(pIn, x, y + 1, z, cfg);
            float pz = GetPressure(pIn, x, y, z - 1, cfg);
            float mz = GetPressure(pIn, x, y, z + 1, cfg);

            pOut[i] = (c + px + mx + py + my + pz + mz) * (1.0f / 7.0f);
        }

        // gradient of pressure will give a direction to move.
        public static void ComputeVelocityFromPressureGradient(
            Index1D i,
            ArrayView<float> pressure,
            ArrayView<int> solveMask,
            ArrayView<float> velX,
            ArrayView<float> velY,
            ArrayView<float> velZ,
            EulerianGridConfig cfg)
        {
            if (solveMask[i] == 0)
            {
                velX[i] = 0.0f;
                velY[i] = 0.0f;
                velZ[i] = 0.0f;
                return;
            }

            int x, y, z;
            FromLinear(i, cfg, out x, out y, out z);

            // The same edge clamping applies here, so on a boundary cell the difference becomes
            // one-sided against the centre value.
            float pxm = GetPressure(pressure, x - 1, y, z, cfg);
            float pxp = GetPressure(pressure, x + 1, y, z, cfg);
            float pym = GetPressure(pressure, x, y - 1, z, cfg);
            float pyp = GetPressure(pressure, x, y + 1, z, cfg);
            float pzm = GetPressure(pressure, x, y, z - 1, cfg);
            float pzp = GetPressure(pressure, x, y, z + 1, cfg);

            // Central difference spans two cells, hence the half factor. With cell size 0.5
            // (InvCellSize 2), invDx is 1, and pxp = 1 with pxm = 0 gives gx = 1.
            float invDx = 0.5f * cfg.InvCellSize;

            float gx = (pxp - pxm) * invDx;
            float gy = (pyp - pym) * invDx;
            float gz = (pzp - pzm) * invDx;

            // The negation makes velocity point from high pressure toward low, pushing vertices
            // out of crowded cells.
            velX[i] = -gx * cfg.GradientGain;
            velY[i] = -gy * cfg.GradientGain;
            velZ[i] = -gz * cfg.GradientGain;
        }

        public static void SampleCellVelocityToVerticesAdd(
            Index1D i,
            ArrayView<Vector3> verts,
            ArrayView<float> activeRange,
            ArrayView<Vector3> motionVectors,
            ArrayView<float> motionWeights,
            ArrayView<float> cellVelX,
            ArrayView<float> cellVelY,
            ArrayView<float> cellVelZ,
            EulerianGridConfig cfg)
        {
            // Inactive vertices keep their motion vector and weight unchanged.
            if (activeRange[i] <= cfg.ActiveThreshold)
            {
                return;
            }

            float gx = (verts[i].X - cfg.Origin.X) * cfg.InvCellSize - 0.5f;
            float gy = (verts[i].Y - cfg.Origin.Y) * cfg.InvCellSize - 0.5f;
            float gz = (verts[i].Z - cfg.Origin.Z) * cfg.InvCellSize - 0.5f;

            // Clamping into [0, Dim - 1.001] keeps the sample inside the cell-centre lattice, so
            // x0 + 1 is still a real cell and the fraction stays below 1.
            if (gx < 0.0f)
            {
                gx = 0.0f;
            }
            if (gy < 0.0f)
            {
                gy = 0.0f;
            }
            if (gz < 0.0f)
            {
                gz = 0.0f;
            }

            float maxX = cfg.DimX - 1.001f;
            float maxY = cfg.DimY - 1.001f;
            float maxZ = cfg.DimZ - 1.001f;

            if (gx > maxX)
            {
                gx = maxX;
            }
            if (gy > maxY)
            {
                gy = maxY;
            }
            if (gz > maxZ)
            {
                gz = maxZ;
            }

            float vx = TrilinearSample(cellVelX, gx, gy, gz, cfg);
            float vy = TrilinearSample(cellVelY, gx, gy, gz, cfg);
            float vz = TrilinearSample(cellVelZ, gx, gy, gz, cfg);

            Vector3 contrib = new Vector3(
                vx * cfg.VertexStrength,
                vy * cfg.VertexStrength,
                vz * cfg.VertexStrength);

            // Contributions with a negligible magnitude are dropped so they do not raise the
            // weight count.
            float mag2 = contrib.X * contrib.X + contrib.Y * contrib.Y + contrib.Z * contrib.Z;
            if (mag2 > 1e-20f)
            {
                // Not atomic; each thread touches only its own vertex index, so no two threads
                // write the same element.
                motionVectors[i] = motionVectors[i] + contrib;
                motionWeights[i] += 1.0f;
            }
        }
    }
}
