using Aurora.PainterlyGPU;
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Runtime.CPU;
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

            using var moveIndices = accelerator.Allocate1D(new[] { 2, 0 });
            using var verts = accelerator.Allocate1D(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6), new Vector3(7, 8, 9) });
            using var normals = accelerator.Allocate1D(new[] { new Vector3(0, 1, 0) });
            using var activeRange = accelerator.Allocate1D(new[] { 0.5f, 0f, 0.25f });
            using var positions = accelerator.Allocate1D<float>(6);
            using var compactNormals = accelerator.Allocate1D<float>(6);
            using var compactActive = accelerator.Allocate1D<float>(2);

            kernel(2, moveIndices.View, verts.View, normals.View, activeRange.View, positions.View, compactNormals.View, compactActive.View);
            accelerator.Synchronize();

            Assert.Equal(new[] { 7f, 8f, 9f, 1f, 2f, 3f }, positions.GetAsArray1D());
            // Vertex 2 has no normal yet: it gets +Z.
            Assert.Equal(new[] { 0f, 0f, 1f, 0f, 1f, 0f }, compactNormals.GetAsArray1D());
            Assert.Equal(new[] { 0.25f, 0.5f }, compactActive.GetAsArray1D());
        }
    }
}
