// Stands in for RhinoCommon's viewport and display pipeline (Rhino.Display), which Rhino3dm does not serve.
// Values given to it are kept and read back; drawing calls draw nothing (there is no viewport here).
using System;
using System.Collections.Generic;
using System.Drawing;
using Rhino.Geometry;

namespace Rhino.Display
{
    public class RhinoView
    {
        /// <summary>Where the view sits on the screen.</summary>
        public Rectangle ScreenRectangle { get; set; }

        public System.Drawing.Point ScreenToClient(System.Drawing.Point screenPoint) => new System.Drawing.Point(screenPoint.X - ScreenRectangle.X, screenPoint.Y - ScreenRectangle.Y);
    }

    public class RhinoViewport
    {
        public RhinoView ParentView { get; set; }
        public Rectangle Bounds { get; set; }
        public bool IsParallelProjection { get; set; }
        public Point3d CameraLocation { get; set; }
        public Point3d CameraTarget { get; set; }
        public Vector3d CameraDirection { get; set; }
        public Transform WorldToClip { get; set; } = Transform.Identity;

        /// <summary>The ray through a client pixel: from the camera towards the target plane, offset by the pixel.</summary>
        public Line ClientToWorld(Point2d clientPoint)
        {
            var dir = CameraDirection;
            if (!dir.Unitize()) dir = -Vector3d.ZAxis;
            var plane = new Plane(CameraLocation, dir);
            var origin = CameraLocation + plane.XAxis * (clientPoint.X - Bounds.Width / 2.0) - plane.YAxis * (clientPoint.Y - Bounds.Height / 2.0);
            return new Line(origin, dir * 1e6);
        }
    }

    public class DisplayPipelineAttributes
    {
        public bool ShadingEnabled { get; set; }
        public bool ShadeVertexColors { get; set; }
    }

    public class DisplayPipeline
    {
        /// <summary>Raised by the host after a frame's foreground pass.</summary>
        public static event EventHandler<DrawEventArgs> DrawForeground;

        public RhinoViewport Viewport { get; set; } = new RhinoViewport();
        public DisplayPipelineAttributes DisplayPipelineAttributes { get; } = new DisplayPipelineAttributes();

        /// <summary>The viewport's world-to-clip transform as GL wants it (transposed when asked).</summary>
        public float[] GetOpenGLWorldToClip(bool transpose)
        {
            var t = Viewport.WorldToClip;
            var m = new float[16];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    m[transpose ? c * 4 + r : r * 4 + c] = (float)t[r, c];
            return m;
        }

        public void DrawCurve(Curve curve, Color color, int thickness) { }
        public void DrawLines(IEnumerable<Line> lines, Color color, int thickness) { }
        public void DrawLine(Line line, Color color, int thickness) { }
        public void DrawCircle(Circle circle, Color color, int thickness) { }
    }

    public class DrawEventArgs : EventArgs
    {
        public DrawEventArgs(DisplayPipeline display) { Display = display; }
        public DisplayPipeline Display { get; }
    }

    public class DisplayMaterial
    {
    }
}
