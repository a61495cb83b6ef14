// Does Grasshopper's part for the Aurora component and no more: it creates PainterlyBehaviors in a document,
// feeds its inputs, solves as Grasshopper would (scheduled solutions included) until the reset completes,
// then runs frames while a brush key is held over a mouse sample, and prints what the output mesh became.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Aurora;
using Grasshopper.Kernel;
using Rhino.Geometry;

static class Program
{
    [DllImport("user32.dll")]
    static extern void SetAsyncKeyState(int vKey, int down);

    static void Main()
    {
        var component = new PainterlyBehaviors();
        var doc = new GH_Document();
        doc.AddObject(component, false);

        Mesh input = GridMesh.Create(100.0, 24);
        Mesh original = input.DuplicateMesh();  // the component writes its output into the input mesh, as in Grasshopper
        Set(component, 2, input);
        Set(component, 3, 30.0);   // Mouse Radius
        Set(component, 4, 5.0);    // Edge Length
        Set(component, 1, true);   // Reset pressed for one solution
        doc.NewSolution(true);
        Set(component, 1, false);
        Solve(doc, () => PainterlyBehaviors.resetComplete, 600);
        Console.WriteLine(component.Message);

        // The viewport pick Rhino would make under the cursor, and Ctrl held down.
        typeof(PainterlyBehaviors).GetMethod("SetPrevDepthMouseCache", BindingFlags.NonPublic | BindingFlags.Static)
            .Invoke(null, new object[] { new Point3d(0, 0, 0), -Vector3d.ZAxis });
        SetAsyncKeyState(PainterlyBehaviors.vk_control, 1);
        Set(component, 0, true);   // Run
        for (int frame = 0; frame < 8; frame++)
        {
            doc.NewSolution(false);
            Solve(doc, () => PainterlyBehaviors.asyncTest, 200);
        }
        SetAsyncKeyState(PainterlyBehaviors.vk_control, 0);
        Set(component, 0, false);
        component.ExpireSolution(true);
        doc.NewSolution(false);

        var output = (Mesh)component.Params.Output[0].VolatileData.Single();
        double[] moved = Enumerable.Range(0, Math.Min(original.Vertices.Count, output.Vertices.Count))
            .Select(i => output.Vertices[i].DistanceTo(original.Vertices[i])).ToArray();
        Console.WriteLine($"\nOutput mesh: {output.Vertices.Count} vertices, {output.Faces.Count} faces (input {original.Vertices.Count}, {original.Faces.Count})");
        int[] movedIndices = Enumerable.Range(0, moved.Length).Where(i => moved[i] > 1e-6).ToArray();
        Console.WriteLine($"Vertices moved: {movedIndices.Length}, largest move {moved.Max():0.###}, mean move {moved.Average():0.###}");
        if (movedIndices.Length > 0)
            Console.WriteLine($"Moved vertices lie within {movedIndices.Max(i => original.Vertices[i].DistanceTo(Point3f.Origin)):0.#} of the brush sample (radius 30)");
        doc.RemoveObject(component, false);
    }

    static void Set(GH_Component c, int input, object value)
    {
        var data = c.Params.Input[input].VolatileData;
        data.Clear();
        data.Add(value);
    }

    // Runs the solutions the component asks for until the condition holds.
    static void Solve(GH_Document doc, Func<bool> done, int maxSteps)
    {
        for (int i = 0; i < maxSteps && !done(); i++)
        {
            if (doc.SolutionRequested)
                doc.NewSolution(false);
            Thread.Sleep(50);
        }
    }
}
