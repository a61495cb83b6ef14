/*
 * Runs two ILGPU kernels on the CPU accelerator and compares their output with values worked out
 * by hand. One packs the moved vertices into flat position, normal and range arrays. The other
 * adds up bending-resistance weights per vertex over the half-edges of a built 60 × 60 grid. Each
 * test makes its own context and accelerator, uploads its arrays, launches, and synchronizes
 * before reading back.
 */
using Aurora.PainterlyGPU;
using Aurora.PainterlyTypes.PainterlyMeshTypes.Topology;
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Runtime.CPU;
using PainterlyExpansion.PainterlyGPU;
using PainterlyExpansion.PainterlyTypes;
using Xunit;

namespace Aurora.Tests
{
    public class KernelTests
    {
        [Fact]
        public void GatherDirtyVertexDataPacksMovedVerticesOnTheCpuAccelerator()
        {
            using var context = Context.Create(b => b.CPU());
            using var accelerator = context.CreateCPUAccelerator(0);
            var kernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<int>, ArrayView<Vector3>, ArrayView<Vector3>,
                ArrayView<float>, ArrayView<float>, ArrayView<float>, ArrayView<float>>(PainterlyMouseUtils.GatherDirtyVertexDataKernel);

            // Output slot k takes vertex moveIndices[k]. Slot 0 gets vertex 2, so (7, 8, 9) and
            // range 0.25. Slot 1 gets vertex 0, so (1, 2, 3), normal (0, 1, 0) and range 0.5.
            using var moveIndices = accelerator.Allocate1D(new[] { 2, 0 });
            using var verts = accelerator.Allocate1D(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6), new Vector3(7, 8, 9) });
            // Only vertex 0 has a normal, so vertex 2 exercises the fallback checked below.
            using var normals = accelerator.Allocate1D(new[] { new Vector3(0, 1, 0) });
            using var activeRange = accelerator.Allocate1D(new[] { 0.5f, 0f, 0.25f });
            using var positions = accelerator.Allocate1D<float>(6);
            using var compactNormals = accelerator.Allocate1D<float>(6);
            using var compactActive = accelerator.Allocate1D<float>(2);

            // The launch size is 2, one thread per moved vertex.
            kernel(2, moveIndices.View, verts.View, normals.View, activeRange.View, positions.View, compactNormals.View, compactActive.View);
            accelerator.Synchronize();

            Assert.Equal(new[] { 7f, 8f, 9f, 1f, 2f, 3f }, positions.GetAsArray1D());
            // Vertex 2 has no normal yet: it gets +Z.
            Assert.Equal(new[] { 0f, 0f, 1f, 0f, 1f, 0f }, compactNormals.GetAsArray1D());
            Assert.Equal(new[] { 0.25f, 0.5f }, compactActive.GetAsArray1D());
        }

        [Fact]
        public void BendingResistanceWeighsEachInnerEdgeOnItsFourVerticesOnTheCpuAccelerator()
        {
            using var context = Context.Create(b => b.CPU());
            using var accelerator = context.CreateCPUAccelerator(0);
            var kernel = accelerator.LoadAutoGroupedStreamKernel<Index1D, ArrayView<Vector3>, ArrayView<HalfEdgeGPU>, ArrayView<int>,
                ArrayView<Vector3>, ArrayView<float>, ArrayView<float>, ArrayView<float>>(PainterlyKernel.CalculateBendingResistance);

            var b = PainterlyMeshTopologyBuilder.Build(FaceAdjacencyTests.Grid(60), 16, true, null, true, true, accelerator);
            HalfEdgeGPU[] he = b.HalfEdges;
            using var verts = accelerator.Allocate1D(b.Vertices);
            using var halfEdges = accelerator.Allocate1D(he);
            using var activeHalfEdges = accelerator.Allocate1D<int>(1);
            using var vecs = accelerator.Allocate1D(new Vector3[b.Vertices.Length]);
            using var weights = accelerator.Allocate1D(new float[b.Vertices.Length]);
            using var bendingWeight = accelerator.Allocate1D(new[] { 1f, 1f });
            using var collisionDist = accelerator.Allocate1D(new[] { 1000f });

            // One thread per edge: he.Length / 2 threads, since the expected loop treats a
            // half-edge and its twin as the pair at indices e and e+1.
            kernel(he.Length / 2, verts.View, halfEdges.View, activeHalfEdges.View, vecs.View, weights.View, bendingWeight.View, collisionDist.View);
            accelerator.Synchronize();

            // An edge with a face on both sides adds 1 to its ends and to the two opposite corners; none is longer than 1000.
            var expected = new float[b.Vertices.Length];
            // In a triangle, the previous half-edge of a side starts at the corner opposite that
            // side. The four start vertices of e, e+1 and their two previous half-edges are
            // therefore the edge's two ends and the two opposite corners. The sums are whole
            // numbers, so the float arrays can be compared exactly.
            for (int e = 0; e < he.Length; e += 2)
                if (he[e].AdjacentFace >= 0 && he[e + 1].AdjacentFace >= 0)
                    foreach (int h in new[] { e, e + 1, he[e].PrevHalfEdge, he[e + 1].PrevHalfEdge })
                        expected[he[h].StartVertex]++;
            Assert.Equal(expected, weights.GetAsArray1D());
        }
    }
}
