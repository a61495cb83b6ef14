// Aurora's jobs through the component PainterlyBehaviors, the test doing Grasshopper's part as examples/AuroraHost does:
// inputs go into the parameters, the document runs the solutions the component asks for, keys go through the user32 stand-in.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Aurora;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Rhino;
using Rhino.Geometry;
using Xunit;

namespace Aurora.Tests
{
    /// <summary>
    /// xUnit builds a new instance, with a new component and document, for every test and disposes
    /// it afterwards. The PainterlyBehaviors statics read and set below (painterlyMesh, runReset,
    /// resetComplete, iteration, the mode flags) are not part of that instance and carry over from
    /// test to test.
    /// </summary>
    public class ComponentJobsTests : IDisposable
    {
        [DllImport("user32.dll")]
        static extern void SetAsyncKeyState(int vKey, int down);

        /// <summary>
        /// The subclass exists only to expose the protected view model, so a test can read the
        /// uniforms the component handed to it.
        /// </summary>
        class Probe : PainterlyBehaviors
        {
            public ghgl.GLSLViewModel Model => _model;
        }

        readonly Probe component = new Probe();
        readonly GH_Document doc = new GH_Document();

        /// <summary>
        /// Inputs 3 (brush size) and 4 (edge length) get 30 and 5 before any test runs. Tests that
        /// never set them still solve with these values.
        /// </summary>
        public ComponentJobsTests()
        {
            doc.AddObject(component, false);
            Set(3, 30.0);
            Set(4, 5.0);
        }

        /// <summary>
        /// Keys left held and mode flags left on would change the next test, so every key this
        /// class presses is released and both flags are cleared. The info menu goes back to Basic
        /// before the component leaves the document.
        /// </summary>
        public void Dispose()
        {
            foreach (int key in new[] { PainterlyBehaviors.vk_control, (int)Keys.PageUp, (int)Keys.Home }) SetAsyncKeyState(key, 0);
            PainterlyBehaviors.eulerianBehaviour = false;
            PainterlyBehaviors.dAnalysis = false;
            Menu("Diagnostics: Info", "Basic").PerformClick();
            doc.RemoveObject(component, false);
        }

        static Mesh Grid(int n) => GridMesh.Create(100.0, n);

        /// <summary>
        /// Input indices as the tests use them: 0 run, 1 reset, 2 mesh, 3 brush size, 4 edge
        /// length, 9 and 10 draft minimum and maximum angle, 11 draft pull plane.
        /// </summary>
        void Set(int input, object value)
        {
            // Clearing first leaves exactly one item in the input. A second Set on the same input
            // replaces the value instead of adding a second one.
            component.Params.Input[input].VolatileData.Clear();
            component.Params.Input[input].VolatileData.Add(value);
        }

        static void Until(Func<bool> done)
        {
            for (int i = 0; i < 12000 && !done(); i++) Thread.Sleep(25);  // up to 5 minutes: a Sparse Eulerian frame on the CPU accelerator can take long on a busy machine
            // The loop ends either when done holds or after its last sleep, so this check is what
            // turns a timeout into a failure.
            Assert.True(done());
        }

        /// <summary>
        /// Reset is a pulse. Reset is turned on for one full solution and then turned off, so later
        /// solutions do not start it again.
        /// </summary>
        void Reset(Mesh m)
        {
            Set(2, m);
            Set(1, true);
            doc.NewSolution(true);
            Set(1, false);
            // The reset finishes off the solution thread. The wait needs both flags, resetComplete
            // set and runReset cleared, before it goes on. One more solution then runs with Reset
            // off.
            Until(() => PainterlyBehaviors.resetComplete && !PainterlyBehaviors.runReset);
            doc.NewSolution(false);
        }

        /// <summary>
        /// Run stays on, and each pass expires only this component and solves. The asyncTest flag
        /// is taken as the sign that the started frame has finished before the next one is asked
        /// for.
        /// </summary>
        void Frames(int count)
        {
            Set(0, true);
            for (int i = 0; i < count; i++)
            {
                component.ExpireSolution(true);
                doc.NewSolution(false);
                Until(() => PainterlyBehaviors.asyncTest);
            }
        }

        /// <summary>
        /// With Run off, one solution fills output 0. Single fails the test unless it holds exactly
        /// one mesh.
        /// </summary>
        Mesh Output()
        {
            Set(0, false);
            component.ExpireSolution(true);
            doc.NewSolution(false);
            return (Mesh)component.Params.Output[0].VolatileData.Single();
        }

        /// <summary>
        /// There is no viewport or depth buffer here, so the private SetPrevDepthMouseCache is
        /// called by reflection to plant a mouse sample at the given point, looking down -Z. Ctrl
        /// is then held for the frames, which is the brush key.
        /// </summary>
        void Brush(Point3d sample, int frames)
        {
            typeof(PainterlyBehaviors).GetMethod("SetPrevDepthMouseCache", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { sample, -Vector3d.ZAxis });
            SetAsyncKeyState(PainterlyBehaviors.vk_control, 1);
            Frames(frames);
            SetAsyncKeyState(PainterlyBehaviors.vk_control, 0);
        }

        /// <summary>
        /// A fresh context menu is built on every call and walked by item text. Single throws when
        /// a title is missing or appears twice, so a renamed menu entry fails the test here.
        /// </summary>
        ToolStripMenuItem Menu(params string[] path)
        {
            var menu = new ContextMenuStrip();
            component.AppendAdditionalMenuItems(menu);
            var item = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == path[0]);
            foreach (string text in path.Skip(1))
                item = item.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
            return item;
        }

        [Fact]
        public void ResetLoadsTheMeshAndASecondResetReplacesIt()
        {
            // GridMesh.Create(100.0, n) yields (n+1)² vertices: 11² = 121 for n = 10, and 17² =
            // 289 for n = 16.
            Reset(Grid(10));
            var first = PainterlyBehaviors.painterlyMesh;
            Assert.Equal(121, first.RuntimePainterlyMesh.VertexCount);

            Reset(Grid(16));
            Assert.NotSame(first, PainterlyBehaviors.painterlyMesh);
            Assert.Equal(289, PainterlyBehaviors.painterlyMesh.RuntimePainterlyMesh.VertexCount);
        }

        [Fact]
        public void ResetPressedWhileAFrameRunsLoadsTheNewMesh()
        {
            Reset(Grid(30));
            var first = PainterlyBehaviors.painterlyMesh;
            // After one brush frame, Ctrl is pressed again and a frame is started without waiting
            // for it. The Reset below therefore lands while that frame is running. Ctrl is
            // released in Dispose.
            Brush(new Point3d(0, 0, 0), 1);
            SetAsyncKeyState(PainterlyBehaviors.vk_control, 1);
            component.ExpireSolution(true);
            doc.NewSolution(false);  // the next frame starts; Reset is pressed while it runs

            Reset(Grid(16));
            Assert.NotSame(first, PainterlyBehaviors.painterlyMesh);
            Assert.Equal(289, PainterlyBehaviors.painterlyMesh.RuntimePainterlyMesh.VertexCount);
        }

        [Fact]
        public void RunFramesKeepChangingTheMeshWhileItIsActive()
        {
            Reset(Grid(20));
            Brush(new Point3d(-25, -25, 0), 2);
            // The copy keeps this snapshot apart from what later frames write into the output
            // mesh.
            Mesh afterBrush = Output().DuplicateMesh();
            Frames(4);
            Mesh afterFrames = Output();
            double moved = Enumerable.Range(0, afterBrush.Vertices.Count).Max(i => afterFrames.Vertices[i].DistanceTo(afterBrush.Vertices[i]));
            Assert.True(moved > 1e-4);
        }

        [Fact]
        public void OutputMeshIsSetWhenRunIsOff()
        {
            Reset(Grid(12));
            Mesh output = Output();
            // Grid(12) has 13² = 169 vertices. It has 12 × 12 = 144 cells, and two faces per cell
            // give 288, so the output holds triangles.
            Assert.Equal(169, output.Vertices.Count);
            Assert.Equal(288, output.Faces.Count);
        }

        [Fact]
        public void ShadowMeshIsBuiltFromTheVerticesAndQuadsOfTheMeshItIsGiven()
        {
            Reset(Grid(10));
            var quads = new Mesh();
            // A 3 × 3 vertex grid where vertex j*3+i sits at (i, j, 0). The quad of cell (i, j) is
            // j*3+i, +1, +4, +3; for example (0, 0) gives 0, 1, 4, 3. Vertex 8 is therefore (2, 2,
            // 0).
            for (int j = 0; j <= 2; j++)
                for (int i = 0; i <= 2; i++) quads.Vertices.Add(i, j, 0);
            for (int j = 0; j < 2; j++)
                for (int i = 0; i < 2; i++) quads.Faces.AddFace(j * 3 + i, j * 3 + i + 1, j * 3 + i + 4, j * 3 + i + 3);
            // TriangleFacesOnly: false keeps the four quads, which the assertions below count. The
            // accelerator comes from the context that the preceding Reset left behind.
            var given = PainterlyTypes.PainterlyMesh.FromRhinoMesh(quads, PainterlyBehaviors._lastContext.GetAccelerator(), TriangleFacesOnly: false);

            Mesh shadow = PainterlyBehaviors.painterlyMesh.ToRhinoMesh(given);
            Assert.Equal(9, shadow.Vertices.Count);
            Assert.Equal(4, shadow.Faces.QuadCount);
            Assert.Equal(new Point3f(2, 2, 0), shadow.Vertices[8]);
        }

        [Fact]
        public void BrushKeyWithMouseSampleSculptsNearTheSampleOnly()
        {
            Mesh input = Grid(20).DuplicateMesh();  // the component writes its output into the mesh it was given
            Reset(Grid(20));
            Brush(new Point3d(-25, -25, 0), 6);
            Mesh output = Output();

            // For the vertices whose rest position lies within the chosen distance of the sample,
            // this returns the largest displacement. Vertices near the sample must move more than
            // 0.01, and those farther than 60 must not move to six decimals.
            double Moved(Func<double, bool> atDistance) => Enumerable.Range(0, input.Vertices.Count)
                .Where(i => atDistance(input.Vertices[i].DistanceTo(new Point3f(-25, -25, 0))))
                .Max(i => output.Vertices[i].DistanceTo(input.Vertices[i]));
            Assert.True(Moved(d => d < 10) > 0.01);
            Assert.Equal(0.0, Moved(d => d > 60), 6);
        }

        [Fact]
        public void ShortcutKeysMoveTheBoundSliders()
        {
            var brushSlider = new GH_NumberSlider();
            brushSlider.Slider.Maximum = 100m;
            brushSlider.SetSliderValue(30m);
            var edgeSlider = new GH_NumberSlider();
            edgeSlider.Slider.Maximum = 100m;
            edgeSlider.SetSliderValue(5m);
            // The sliders are connected as sources of inputs 3 and 4, so the shortcuts have a
            // slider to move. They start at the same 30 and 5 that the constructor set.
            component.Params.Input[3].Sources.Add(brushSlider);
            component.Params.Input[4].Sources.Add(edgeSlider);
            Reset(Grid(8));
            Frames(1);

            SetAsyncKeyState(PainterlyBehaviors.vk_control, 1);
            SetAsyncKeyState((int)Keys.PageUp, 1);  // brush size
            SetAsyncKeyState((int)Keys.Home, 1);  // edge length
            // The Idle event is where the held Ctrl+PageUp and Ctrl+Home are read. The following
            // solution lets the assertions see the sliders afterwards: brush 30 to 33 and edge 5
            // to 5.3.
            RhinoApp.RaiseIdle();
            doc.NewSolution(false);

            Assert.Equal(33.0, (double)brushSlider.CurrentValue, 6);
            Assert.Equal(5.3, (double)edgeSlider.CurrentValue, 6);
        }

        [Fact]
        public void MenuTogglesChangeWhatTheNextFrameReports()
        {
            Reset(Grid(12));
            Menu("Spatial Search", "Sparse Eulerian").PerformClick();
            Menu("Diagnostics: Report Rate", "60 fps (16ms)").PerformClick();
            Brush(new Point3d(0, 0, 0), 3);
            Assert.Contains("Mode: Eulerian", component.Message);

            Menu("Diagnostics: Info", "Off").PerformClick();
            // The sentinel shows that with Info set to Off, the two frames leave Message
            // untouched.
            component.Message = "unchanged";
            Brush(new Point3d(0, 0, 0), 2);
            Assert.Equal("unchanged", component.Message);
        }

        [Fact]
        public void WriteThenReadKeepsTheSettings()
        {
            Menu("Diagnostics: Info", "Detailed").PerformClick();
            Menu("Diagnostics: Report Rate", "60 fps (16ms)").PerformClick();
            var chunk = new GH_Chunk();
            Assert.True(component.Write(chunk));

            // A second component that never saw the menu clicks must show the same choices after
            // Read. Single(i => i.Checked) also requires exactly one checked entry in each
            // submenu.
            var other = new PainterlyBehaviors();
            Assert.True(other.Read(chunk));
            var menu = new ContextMenuStrip();
            other.AppendAdditionalMenuItems(menu);
            string Checked(string title) => menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == title)
                .DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Checked).Text;
            Assert.Equal("Detailed", Checked("Diagnostics: Info"));
            Assert.Equal("60 fps (16ms)", Checked("Diagnostics: Report Rate"));
        }

        [Fact]
        public void DraftAngleInputsReachTheShaderUniforms()
        {
            Reset(Grid(8));
            Menu("Shader Mode", "Draft Angle").PerformClick();
            Set(9, 5.0);
            Set(10, 30.0);
            // The pull direction is the plane's normal. For a plane built from the origin and the
            // X axis, that normal is (1, 0, 0), as the last assertion expects.
            Set(11, new Plane(Point3d.Origin, Vector3d.XAxis));
            doc.NewSolution(true);

            var uniforms = component.Model.GetUniformsAndAttributes(0).Uniforms;
            Assert.Equal(new[] { 1 }, uniforms["_draftEnabled"]);
            Assert.Equal(new[] { 5f }, uniforms["_draftMinAngle"]);
            Assert.Equal(new[] { 30f }, uniforms["_draftMaxAngle"]);
            Assert.Equal(new Point3f(1, 0, 0), ((Point3f[])uniforms["_draftPullDir"])[0]);
        }

        [Fact]
        public void RemovedFromDocumentReleasesTheGpuStreams()
        {
            Reset(Grid(8));
            Frames(1);
            // The stream is private, so it is read through reflection both before and after
            // removal. The field's stream must be visible after a frame and hidden once the
            // component leaves the document.
            FieldInfo stream = typeof(PainterlyBehaviors).GetField("_stream", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.True(((ghgl.GLSLViewModel.StreamMeshData)stream.GetValue(component)).Visible);

            doc.RemoveObject(component, false);
            Assert.False(((ghgl.GLSLViewModel.StreamMeshData)stream.GetValue(component)).Visible);
        }

        [Fact]
        public void ResetWithAnEmptyMeshFailsAndSaysSo()
        {
            Set(2, new Mesh());
            Set(1, true);
            doc.NewSolution(true);
            // A failed reset never sets resetComplete, so the wait is only for runReset to clear.
            Until(() => !PainterlyBehaviors.runReset);
            Assert.False(PainterlyBehaviors.resetComplete);
            Assert.Contains("Reset failed", component.Message);
        }

        [Fact]
        public void NoMeshGivenOnTheFirstSolveStartsNoReset()
        {
            // Only inputs 3 and 4 hold values here, so this solve sees no mesh. The iteration
            // counter must stay at 0, and no reset or output may appear.
            PainterlyBehaviors.iteration = 0;  // Grasshopper's first solve of a freshly loaded component
            doc.NewSolution(true);
            Assert.Equal(0, PainterlyBehaviors.iteration);
            Assert.False(PainterlyBehaviors.runReset);
            Assert.Empty(component.Params.Output[0].VolatileData);
        }
    }
}
