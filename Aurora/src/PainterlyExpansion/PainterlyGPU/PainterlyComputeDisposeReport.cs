/*
 * A plain holder for a PainterlyMeshDisposeReport and four long timing properties, all get/set
 * with no logic. TotalMs is stored as given, not computed from the other three.
 */
using ILGPU;
using ILGPU.Algorithms;
using ILGPU.Runtime;
using System.Collections.Immutable;
using System.Drawing.Text;
using Aurora;
using Eto.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;
using Eto.Drawing;
using Rhino.Display;
using Rhino.Geometry.Intersect;
using System.Windows.Forms;
using Rhino.UI;



namespace PainterlyExpansion.PainterlyGPU
{
    sealed class PainterlyComputeDisposeReport
    {
        public Aurora.PainterlyTypes.PainterlyMeshDisposeReport PainterlyMeshReport { get; set; }
        public long PainterlyMeshMs { get; set; }
        public long EulerianSolverMs { get; set; }
        public long EulerianSparseSolverMs { get; set; }
        public long TotalMs { get; set; }

    }
}
