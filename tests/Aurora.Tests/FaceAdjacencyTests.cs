/*
 * Tests the face adjacency builder, the validator and the runtime factory on small hand-built
 * meshes: a closed unit box, open unit grids, and three triangles sharing one edge. Build turns a
 * Rhino mesh into triangles with a neighbour link per side and counts of boundary, non-manifold
 * and projected edges. The validator re-reads a built mesh, here one with a link cut by hand, and
 * the runtime factory is created from a built mesh and checked by its export counts. Grid is also
 * used by the kernel tests.
 */
using System.Linq;
using Aurora.MeshCore;
using Rhino.Geometry;
using Xunit;

namespace Aurora.Tests
{
    public class FaceAdjacencyTests
    {
        // 8 corners, 6 quads facing outwards: the builder triangulates them into 12 faces.
        internal static Mesh ClosedBox()
        {
            var m = new Mesh();
            // Bits 0, 1 and 2 of i give x, y and z; for example, i = 6 (binary 110) is (0, 1, 1).
            for (int i = 0; i < 8; i++)
                m.Vertices.Add(i & 1, (i >> 1) & 1, (i >> 2) & 1);
            m.Faces.AddFace(0, 2, 3, 1);
            m.Faces.AddFace(4, 5, 7, 6);
            m.Faces.AddFace(0, 1, 5, 4);
            m.Faces.AddFace(2, 6, 7, 3);
            m.Faces.AddFace(0, 4, 6, 2);
            m.Faces.AddFace(1, 3, 7, 5);
            return m;
        }

        // n x n vertices, unit spacing, quads (triangulated by the builder); with n = 3 only the centre vertex is inside.
        internal static Mesh Grid(int n)
        {
            var m = new Mesh();
            for (int y = 0; y < n; y++)
                for (int x = 0; x < n; x++)
                    m.Vertices.Add(x, y, 0);
            for (int y = 0; y < n - 1; y++)
                for (int x = 0; x < n - 1; x++)
                    m.Faces.AddFace(y * n + x, y * n + x + 1, (y + 1) * n + x + 1, (y + 1) * n + x);
            return m;
        }

        [Fact]
        public void ClosedBoxHasEveryFaceLinkedBothWaysAndNoBoundary()
        {
            var result = FaceAdjacencyBuilder.Build(ClosedBox());

            Assert.True(result.Success);
            // Six quads make 12 triangles. A closed mesh has every side shared by two faces, so
            // there are 12 × 3 / 2 = 18 edges: 12 box edges plus 6 diagonals. Every link must be a
            // face index from 0 to 11, never -1.
            Assert.Equal(12, result.TriangleFaceCount);
            Assert.Equal(0, result.BoundaryEdgeCount);
            Assert.Equal(0, result.NonManifoldEdgeCount);
            Assert.Equal(18, result.ProjectedRuntimeEdgeCount);
            Assert.All(result.Mesh.HostFaces, f => Assert.All(new[] { 0, 1, 2 }, s => Assert.InRange(f.GetAdjacentFace(s), 0, 11)));
        }

        [Fact]
        public void OpenGridMarksItsRimAsFrontierAndBoundary()
        {
            var result = FaceAdjacencyBuilder.Build(Grid(3));

            Assert.True(result.Success);
            // Four quads give 8 triangles. Each of the four rim sides has 2 unit edges, 8 in all.
            // All 9 vertices except index 4, the centre (1, 1), touch the rim.
            Assert.Equal(8, result.TriangleFaceCount);
            Assert.Equal(8, result.BoundaryEdgeCount);
            Assert.Equal(8, result.BoundaryVertexCount);
            Assert.Equal(8, result.Validation.FrontierEdgeCount);
            var boundary = result.Mesh.HostVertices.Select(v => (v.Flags & (ushort)FaceAdjacencyVertexFlags.BoundaryTouching) != 0).ToArray();
            Assert.False(boundary[4]);
            Assert.Equal(8, boundary.Count(b => b));
        }

        [Fact]
        public void EdgeSharedByThreeFacesIsNonManifoldAndStaysOpen()
        {
            var m = new Mesh();
            m.Vertices.Add(0, 0, 0);
            m.Vertices.Add(1, 0, 0);
            m.Vertices.Add(0.5, 1, 0);
            m.Vertices.Add(0.5, -1, 0);
            m.Vertices.Add(0.5, 0, 1);
            // All three triangles share edge 0–1, with apexes 2, 3 and 4. With three faces on it,
            // that edge is linked to none, so all 9 triangle sides count as boundary: the 6 outer
            // sides plus the 3 on the shared edge.
            m.Faces.AddFace(0, 1, 2);
            m.Faces.AddFace(1, 0, 3);
            m.Faces.AddFace(0, 1, 4);

            var result = FaceAdjacencyBuilder.Build(m);

            Assert.True(result.Success);
            Assert.Equal(1, result.NonManifoldEdgeCount);
            Assert.Equal(9, result.BoundaryEdgeCount);
            Assert.All(result.Mesh.HostFaces, f => Assert.NotEqual(0, f.Flags & (ushort)FaceAdjacencyFaceFlags.NonManifold));
        }

        [Fact]
        public void ValidatorReportsAnEdgeCutOnOneSideOnly()
        {
            var mesh = FaceAdjacencyBuilder.Build(Grid(3)).Mesh;
            // The first face with a neighbour on side 0 loses that link on its own side only,
            // while the neighbour still points back. That single change must give exactly one
            // symmetry error and one frontier mismatch.
            int face = Enumerable.Range(0, mesh.FaceCount).First(i => mesh.HostFaces[i].GetAdjacentFace(0) >= 0);
            mesh.HostFaces[face].SetAdjacentFace(0, -1);

            var report = FaceAdjacencyValidator.Validate(mesh);

            Assert.False(report.IsValid);
            Assert.Equal(1, report.SymmetryErrorCount);
            Assert.Equal(1, report.FrontierMismatchCount);
        }

        [Fact]
        public void RuntimeCreatedFromTheGridExportsTheSameMesh()
        {
            var mesh = FaceAdjacencyBuilder.Build(Grid(3)).Mesh;

            var runtime = FaceAdjacencyRuntimeFactory.Create(mesh);
            var report = FaceAdjacencyRuntimeFactory.Verify(runtime);

            Assert.True(report.Success);
            // The export must give back the grid that went in: 9 vertices and 8 triangles.
            Assert.Equal(9, report.ExportVertexCount);
            Assert.Equal(8, report.ExportFaceCount);
            Assert.True(report.ExportCountParity);
            Assert.True(report.PreviewCountParity);
            Assert.True(report.SeedCoverageParity);
        }
    }
}
