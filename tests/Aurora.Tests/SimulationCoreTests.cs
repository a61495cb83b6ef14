/*
 * Exercises the mesh topology builder, the vertex spatial hash and one step of the sparse Eulerian
 * expansion solver on meshes whose answers can be counted by hand. Each test instance creates one
 * ILGPU context with a CPU accelerator, passes it to the builder and solver calls, and releases
 * both in Dispose. A shared helper checks that face adjacency and half-edge links agree with each
 * other, so each topology test pairs exact counts with that structural check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aurora.PainterlyTypes;
using Aurora.PainterlyTypes.PainterlyMeshTypes.Behaviour;
using Aurora.PainterlyTypes.PainterlyMeshTypes.Topology;
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Runtime.CPU;
using PainterlyExpansion.PainterlyGPU;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;
using Xunit;
using Vector3 = PainterlyExpansion.PainterlyTypes.Vector3;

namespace Aurora.Tests
{
    // The simulation's topology builder, spatial hash and sparse Eulerian solver on ILGPU's CPU accelerator.
    public sealed class SimulationCoreTests : IDisposable
    {
        private readonly Context context = Context.Create(b => b.CPU().EnableAlgorithms());
        private readonly Accelerator accelerator;

        public SimulationCoreTests()
        {
            // Created here and not in a field initializer, because an initializer cannot read the
            // instance field context.
            accelerator = context.CreateCPUAccelerator(0);
        }

        public void Dispose()
        {
            // The accelerator is released before the context that created it.
            accelerator.Dispose();
            context.Dispose();
        }

        /// <summary>
        /// Checks two invariants of a build. Face adjacency is symmetric: if face f names adj
        /// across a side, then adj names f on one of its three sides. Every half-edge that borders
        /// a face closes a triangle: following Next three times returns to it, Prev equals Next of
        /// Next, and all three share the face.
        /// </summary>
        private static void AssertConsistentTopology(PainterlyMeshTopologyBuilder.BuildData b)
        {
            int faces = b.Faces.GetLength(0);
            for (int f = 0; f < faces; f++)
                for (int s = 0; s < 3; s++)
                {
                    int adj = b.AdjacentFaces[f, s];
                    if (adj >= 0)
                        Assert.Contains(f, new[] { b.AdjacentFaces[adj, 0], b.AdjacentFaces[adj, 1], b.AdjacentFaces[adj, 2] });
                }
            // Twin half-edges sit at neighbouring indices 2k and 2k+1, so h ^ 1 is the twin of h;
            // e.g. 6 pairs with 7.
            for (int h = 0; h < b.HalfEdges.Length; h++)
            {
                HalfEdgeGPU he = b.HalfEdges[h];
                // Half-edges with a negative face lie on the open border and have no triangle loop
                // to check.
                if (he.AdjacentFace < 0) continue;
                int n1 = he.NextHalfEdge, n2 = b.HalfEdges[n1].NextHalfEdge;
                Assert.Equal(h, b.HalfEdges[n2].NextHalfEdge);
                Assert.Equal(n2, he.PrevHalfEdge);
                Assert.Equal(he.AdjacentFace, b.HalfEdges[he.NextHalfEdge].AdjacentFace);
                // the pair runs the other way along the same edge
                Assert.Equal(b.HalfEdges[he.NextHalfEdge].StartVertex, b.HalfEdges[h ^ 1].StartVertex);
            }
        }

        [Fact]
        public void TopologyBuilder_OpenGrid_FlagsBorderAndDistanceGrowsInward()
        {
            // The assertions describe a 5 by 5 vertex grid: 25 vertices and a 4 by 4 block of
            // quads split into 32 triangles.
            var b = PainterlyMeshTopologyBuilder.Build(FaceAdjacencyTests.Grid(5), 16, true, null, true, true, accelerator);

            Assert.Equal(25, b.Vertices.Length);
            Assert.Equal(32, b.Faces.GetLength(0));
            // Five rows of four edges each way give 20 and 20, and one diagonal per quad gives 16;
            // each edge holds two half-edges, so 112.
            Assert.Equal(2 * (20 + 20 + 16), b.HalfEdges.Length);   // horizontal + vertical + diagonal edges
            // Each of the 96 triangle sides has a neighbour except the 16 unit edges on the grid
            // outline, which leaves 80.
            Assert.Equal(32 * 3 - 16, Enumerable.Range(0, 32).Sum(f => Enumerable.Range(0, 3).Count(s => b.AdjacentFaces[f, s] >= 0)));
            AssertConsistentTopology(b);

            // A flag of 0 marks a border vertex. The outline of a 5 by 5 grid has 16 of them,
            // corner vertex 0 among them, while vertex 12 is flagged interior.
            Assert.Equal(16, b.NakedVertexFlags.Count(f => f == 0));
            Assert.Equal(0, b.NakedVertexFlags[0]);
            Assert.Equal(1, b.NakedVertexFlags[12]);
            // BorderRange grows by one per ring inward: exactly 0 on the border, about 1 at vertex
            // 6 one ring in, and about 2 at vertex 12.
            Assert.Equal(0f, b.BorderRange[0]);
            Assert.Equal(1f, b.BorderRange[6], 3);
            Assert.Equal(2f, b.BorderRange[12], 3);
            // Unused slots in a vertex's neighbour row are negative, so counting the non-negative
            // entries must give the stored count.
            Assert.Equal(b.ConnectedVertexCounts[12], Enumerable.Range(0, b.ConnectedVertices.GetLength(1)).Count(t => b.ConnectedVertices[12, t] >= 0));
            // Each triangle touches three vertices, so the per-vertex face counts sum to 32 × 3 =
            // 96.
            Assert.Equal(32 * 3, b.ConnectedFaceCounts.Sum());
        }

        [Fact]
        public void TopologyBuilder_ClosedBox_HasNoBorder()
        {
            var b = PainterlyMeshTopologyBuilder.Build(FaceAdjacencyTests.ClosedBox(), 16, true, null, true, true, accelerator);

            Assert.Equal(8, b.Vertices.Length);
            Assert.Equal(12, b.Faces.GetLength(0));
            // 36 half-edges mean 18 edges: the box's 12 edges plus one diagonal on each of its 6
            // sides, and each half-edge borders a face.
            Assert.Equal(36, b.HalfEdges.Length);
            Assert.All(b.HalfEdges, he => Assert.True(he.AdjacentFace >= 0));
            // With no border, every vertex is flagged 1 and every border distance stays at 0.
            Assert.All(b.NakedVertexFlags, f => Assert.Equal(1, f));
            Assert.All(b.BorderRange, d => Assert.Equal(0f, d));
            AssertConsistentTopology(b);
        }

        [Fact]
        public void SpatialHash_FindsExactlyTheVerticesWithinRadius()
        {
            var mesh = new Mesh();
            // A fixed seed keeps the 400 points, spread through a 10 by 10 by 10 cube, the same on
            // every run.
            var rnd = new Random(7);
            for (int i = 0; i < 400; i++)
                mesh.Vertices.Add(rnd.NextDouble() * 10, rnd.NextDouble() * 10, rnd.NextDouble() * 10);
            var min = new Vector3(0f, 0f, 0f);
            var hash = new SpatialHash();
            // The same 1.5 is passed when the hash is built and when it is searched.
            hash.CreateSpatialHash(mesh, min, 1.5f, mesh.Vertices.Count);

            var probe = new Vector3(5f, 5f, 5f);
            var found = SpatialHash.SearchHashGrid(hash, probe, min, 1.5f, mesh.Vertices.Count, hash.offsets3D);
            // A brute-force scan gives the reference: every vertex within distance 1.5 of the
            // probe, boundary included.
            var expected = Enumerable.Range(0, mesh.Vertices.Count)
                .Where(i => Vector3.Distance(new Vector3(mesh.Vertices[i].X, mesh.Vertices[i].Y, mesh.Vertices[i].Z), probe) <= 1.5f).ToList();

            // Guards against both sides agreeing on an empty result.
            Assert.NotEmpty(expected);
            // Hits come back in bucket order, so they are sorted before comparing them with the
            // index-ordered list.
            Assert.Equal(expected, found.OrderBy(i => i));
        }

        [Fact]
        public void SparseEulerianStep_PushesACrowdedPatchOutward()
        {
            // A flat 60 by 60 patch at spacing 0.25 spans 14.75 units each way. With a target
            // count per cell of only 0.001, every occupied cell holds far more than its target.
            int n = 60;
            var verts = new Vector3[n * n];
            for (int y = 0; y < n; y++)
                for (int x = 0; x < n; x++)
                    verts[y * n + x] = new Vector3(x * 0.25f, y * 0.25f, 0f);

            // The step writes its result into these motion vectors, which the test reads back
            // afterwards.
            var mesh = new PainterlyMesh(verts, accelerator);
            mesh.MotionVectors = new MotionVectorList(verts.Length, accelerator);
            using (var solver = new EulerianExpansionSparseSolver(accelerator))
            using (var active = accelerator.Allocate1D(Enumerable.Range(0, verts.Length).ToArray()))
            {
                solver.InitializeFromVertices(verts, 0.5f, targetCountPerCell: 0.001f, maxBricks: 8192, hashCapacity: 16384);
                solver.Step(mesh, active.View, verts.Length);
                accelerator.Synchronize();

                Assert.False(solver.LastOverflowed);
                // each vertex touches the bricks of the 2x2x2 cells around it (cell centres at +0.5), each brick once
                var bricks = new HashSet<(int, int, int)>();
                foreach (Vector3 p in verts)
                {
                    // Cell centres sit at +0.5, so flooring the scaled coordinate minus 0.5 gives
                    // the lower of the two cells around the vertex on each axis. For example, a
                    // scaled 3.7 gives floor(3.2) = 3, so cells 3 and 4 are touched.
                    int x = (int)Math.Floor((p.X - solver.Config.Origin.X) * solver.Config.InvCellSize - 0.5f);
                    int y = (int)Math.Floor((p.Y - solver.Config.Origin.Y) * solver.Config.InvCellSize - 0.5f);
                    int z = (int)Math.Floor((p.Z - solver.Config.Origin.Z) * solver.Config.InvCellSize - 0.5f);
                    // The bits of k choose +0 or +1 on x, y and z. Shifting right by 2 maps a cell
                    // to its brick of 4 cells per side and floors negatives too, so cells 3 and 4
                    // fall in bricks 0 and 1.
                    for (int k = 0; k < 8; k++)
                        bricks.Add(((x + (k & 1)) >> 2, (y + (k >> 1 & 1)) >> 2, (z + (k >> 2)) >> 2));
                }
                // The solver's active-brick count must equal this host-side set exactly, with no
                // brick missed or counted twice.
                Assert.Equal(bricks.Count, solver.LastActiveBrickCount);
                Vector3[] motion = mesh.MotionVectors.deviceMotionVectors.GetAsArray1D();
                float[] weights = mesh.MotionVectors.deviceWeights.GetAsArray1D();

                // The probes sit in row or column 4, away from the corners: west starts row 4,
                // east ends it, south is column 4 of row 0, and north is column 4 of the last row.
                int west = 4 * n, east = 4 * n + n - 1, south = 4, north = (n - 1) * n + 4;
                // A positive weight shows the east vertex received a sample; the signs then check
                // that motion points outward on all four sides.
                Assert.True(weights[east] > 0f);
                Assert.True(motion[east].X > 0f);
                Assert.True(motion[west].X < 0f);
                Assert.True(motion[north].Y > 0f);
                Assert.True(motion[south].Y < 0f);
            }
            // The mesh is released only after the using blocks have released the solver and the
            // index buffer.
            mesh.Dispose();
        }
    }
}
