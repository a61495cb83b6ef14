using ILGPU;
using ILGPU.Algorithms;
using ILGPU.Runtime;
using System.Collections.Immutable;
using System.Drawing.Text;
using Aurora;
using Aurora.Compute;
using Aurora.Mesh;
using Eto.Forms;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Attributes;
using Aurora.Solver;
using Grasshopper.GUI.Gradient;
using Eto.Drawing;
using Rhino.Display;
using Rhino.Geometry.Intersect;
using System.Windows.Forms;
using Rhino.UI.Controls;
using Rhino.UI;
using Ed.Eto.Drawing;
using Aurora.Solid;
using Aurora.Math;



namespace PainterlyExpansion.PainterlyGPU
{
    sealed class PainterlyComputeDisposeReport
    {
        public PainterlyTypes.PainterlyMeshDisposeReport PainterlyMeshReport { get; set; }
        public long PainterlyMeshMs { get; set; }
        public long EulerianSolverMs { get; set; }
        public long EulerianSparseSolverMs { get; set; }
        public long TotalMs { get; set; }

    }
}
