/*
 * Adds two dense-preview entry points to the runtime simulation. The first refreshes the dense
 * preview display state for only a given list of dirty vertices. The second runs a full refresh
 * with a host copy, then hands out the host-side packed position, normal and colour arrays. Both
 * return false instead of throwing when the runtime mesh, compute object, kernel cluster or input
 * is missing.
 */
using Aurora.PainterlyTypes;
using ghgl;
using Grasshopper.Kernel;
using PainterlyExpansion;
using PainterlyExpansion.PainterlyGPU;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Runtime;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Forms;


namespace Aurora
{
    public partial class PainterlyBehaviors : GLShaderComponentBase
    {
        public partial class AuroraSimulation
        {
            public bool EnsureDensePreviewDisplayStatePartial(IReadOnlyList<int> dirtyVerts, bool copyToCpu, string callerTag = null)
            {
                var m = RuntimePainterlyMesh ?? pCompute?.painterlyMesh;
                if (m == null || pCompute == null || kernelCluster == null || dirtyVerts == null)
                    return false;

                int n = dirtyVerts.Count;
                if (n <= 0)
                    return false;

                // The active range is passed on only when it covers every runtime vertex; a
                // shorter list is treated as absent.
                bool hasActiveRange = activeRange != null && m.VertexCount > 0 && activeRange.Count >= m.VertexCount;

                try
                {
                    // Reuses the caller's array when it already is one, so only other list types
                    // are copied.
                    var arr = dirtyVerts as int[] ?? dirtyVerts.ToArray();
                    return pCompute.UpdateDensePreviewDisplayPartial(kernelCluster, arr, hasActiveRange, copyToCpu, callerTag);
                }
                catch
                {
                    // Any exception from the partial update is swallowed and reported as false.
                    return false;
                }
            }

            public bool TryGetDensePreviewPackedBuffers(out float[] positions, out float[] normals, out float[] colors)
            {
                positions = null;
                normals = null;
                colors = null;

                if (!EnsureDensePreviewDisplayState(true, "TryGetDensePreviewPackedBuffers"))
                    return false;

                var m = RuntimePainterlyMesh ?? pCompute?.painterlyMesh;
                var dp = m != null ? m.DensePreview : null;
                // Refuses dense state that was sized for a different vertex count, so arrays of
                // the wrong length are never handed out.
                if (dp == null || dp.VertexCount != m.VertexCount)
                    return false;

                positions = dp.hostPackedPositions;
                normals = dp.hostPackedNormals;
                colors = dp.hostPackedColors;
                return positions != null && normals != null && colors != null;
            }
        }
    }
}
