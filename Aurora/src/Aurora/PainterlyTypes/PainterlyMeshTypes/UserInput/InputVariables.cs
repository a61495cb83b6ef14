/*
 * Keeps a float grid with one row per vertex and a fixed number of sample columns, 25 by default,
 * on the host and as a 2D device buffer uploaded from it.
 */
using ILGPU;
using ILGPU.Runtime;
using Rhino.Geometry;
using System.Drawing.Drawing2D;

namespace Aurora.PainterlyTypes.PainterlyMeshTypes.UserInput
{
    public class InputVariables
    {
        public float[,] hostDistanceField;
        public MemoryBuffer2D<float, Stride2D.DenseX> deviceDistanceField;

        public InputVariables(
            int VertexCount,
            Accelerator accelerator,
            int mouseSampleDepth = 25)
        {
            int vertexCount = VertexCount;
            int sampleDepth = mouseSampleDepth;

            hostDistanceField = new float[vertexCount, sampleDepth];
            deviceDistanceField = accelerator.Allocate2DDenseX(hostDistanceField);
        }

        /// <summary>
        /// For a two-argument call C# picks this overload, since it needs no default filled in; the
        /// result matches the other constructor with depth 25.
        /// </summary>
        public InputVariables(int vertexCount, Accelerator accelerator)
        {
            int defaultMouseSampleDepth = 25;

            hostDistanceField = new float[vertexCount, defaultMouseSampleDepth];
            deviceDistanceField = accelerator.Allocate2DDenseX(hostDistanceField);
        }

        /// <summary>
        /// Disposes the old device buffer first, then rebuilds both copies at the new row count
        /// while keeping the current column count; earlier values are not carried over.
        /// </summary>
        public void UpdateDistanceField(int vertexCount, Accelerator accelerator)
        {
            deviceDistanceField.Dispose();

            int newVertexCount = vertexCount;
            int defaultMouseSampleDepth = hostDistanceField.GetLength(1);

            hostDistanceField = new float[newVertexCount, defaultMouseSampleDepth];
            deviceDistanceField = accelerator.Allocate2DDenseX(hostDistanceField);
        }

        public void Dispose()
        {
            deviceDistanceField.Dispose();
        }
    }
}
