/*
 * Draws a brush cursor ring with a small crosshair in Rhino viewports on behalf of GL shader
 * components. Components queue requests into a static list through RequestDraw, and the first call
 * subscribes a static DrawForeground handler. Each foreground pass takes the whole queue and
 * locates the mouse in the viewport. For every request whose owner is still alive, it draws a
 * circle on a plane facing the camera. The plane sits at a depth taken from a reference mesh, the
 * camera target or a fixed fallback. Requests can ask to be skipped when the previous frame's
 * depth buffer shows geometry under the cursor.
 */
using System;
using System.Collections.Generic;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using System.Drawing;
using System.Windows.Forms;

namespace Aurora.Utilities
{
    /// <summary>
    /// Draws the brush circle/ring in Rhino's foreground pipeline,
    /// decoupled from the GL render thread.
    /// </summary>
    /// <remarks>
    /// <para><b>Lifecycle.</b> Each matching <see cref="ghgl.GLShaderComponentBase"/> calls
    /// <see cref="RequestDraw"/>; we append a small record and clear the
    /// stack on Rhino's next foreground pass. Records are stored as a
    /// <see cref="WeakReference{T}"/> so a destroyed component's overlay is silently skipped.</para>
    /// <para><b>Thread safety.</b> A tiny lock guards the entry stack.</para>
    /// </remarks>
    public static class BrushOverlayHUD
    {
        /// <summary>
        /// Guards only _entries; every read or swap of the list happens inside this lock.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Set once and never reset; the handler is never unsubscribed here, so it lives for the
        /// session.
        /// </summary>
        private static bool _hooked;
        /// <summary>
        /// Cleared on every foreground pass, so a request draws at most once, and a component must
        /// queue again for each frame it wants the ring visible.
        /// </summary>
        private static readonly List<Entry> _entries = new List<Entry>(32);

        /// <summary>Payload produced by <see cref="ghgl.GLShaderComponentBase"/> on every paint.</summary>
        public struct Request
        {
            /// <summary>
            /// Requests with Enabled false are dropped before queuing and are checked again when
            /// drawn.
            /// </summary>
            public bool Enabled;
            public double BrushRadiusWorld;
            public bool KeyDown;
            public int KeyCode;
            /// <summary>
            /// When valid, the centre of its bounding box sets how far along the view ray the ring
            /// is placed.
            /// </summary>
            public Rhino.Geometry.Mesh ReferenceMesh;
            /// <summary>
            /// Values of zero or less fall back to 2 pixels.
            /// </summary>
            public int ThicknessPx;
            /// <summary>
            /// Clamped to 0..255 before use.
            /// </summary>
            public int Alpha;
            public bool OnlyWhenOffMesh;
        }

        private sealed class Entry
        {
            public WeakReference<ghgl.GLShaderComponentBase> Owner;
            public Request Req;
        }

        /// <summary>Queue one draw request. Safe to call every frame of MouseMove.</summary>
        public static void RequestDraw(ghgl.GLShaderComponentBase owner, Request req)
        {
            if (owner == null)
            {
                return;
            }
            if (!req.Enabled)
            {
                return;
            }

            // Hooking precedes the add, so the first queued request already has a handler to
            // consume it.
            EnsureHook();
            lock (_lock)
            {
                _entries.Add(new Entry { Owner = new WeakReference<ghgl.GLShaderComponentBase>(owner), Req = req });
            }
        }

        private static void EnsureHook()
        {
            if (_hooked)
            {
                return;
            }
            // Static event: one subscription for the whole Rhino session is enough, and it
            // survives component deletion because owners only hold a WeakReference.
            _hooked = true;
            DisplayPipeline.DrawForeground += OnDrawForeground;
        }

        private static void OnDrawForeground(object sender, DrawEventArgs e)
        {
            List<Entry> batch;
            lock (_lock)
            {
                if (_entries.Count == 0)
                {
                    return;
                }
                // The list is copied and cleared inside the lock so drawing runs unlocked.
                // Requests queued during drawing wait for the next pass.
                batch = new List<Entry>(_entries);
                _entries.Clear();
            }

            if (batch == null || batch.Count == 0)
            {
                return;
            }

            DisplayPipeline dp = e.Display;
            if (dp == null)
            {
                return;
            }

            int clientX, clientY;
            int pxGl, pyGl, vpW, vpH;
            // Whichever viewport's pass runs next consumes the whole batch. If the mouse is
            // outside that viewport, every request in it is discarded.
            if (!TryGetMousePixels(dp, out clientX, out clientY, out pxGl, out pyGl, out vpW, out vpH))
            {
                return;
            }

            foreach (Entry entry in batch)
            {
                ghgl.GLShaderComponentBase owner;
                // A component that has been collected or destroyed leaves a dead weak reference,
                // and its request is skipped.
                if (entry?.Owner == null || !entry.Owner.TryGetTarget(out owner) || owner == null)
                {
                    continue;
                }

                Request req = entry.Req;
                if (!req.Enabled)
                {
                    continue;
                }
                // A radius at or below this tiny threshold would draw nothing visible.
                if (req.BrushRadiusWorld <= 2.3283064365386963e-10)
                {
                    continue;
                }
                if (req.OnlyWhenOffMesh && TryHasPrevDepthHitAtCursor(owner, pxGl, pyGl, vpW, vpH))
                {
                    continue;
                }

                // All surviving requests draw at the same cursor position, each with its own
                // radius and colour.
                DrawBillboardRing(dp, clientX, clientY, req);
            }
        }

        // --- helpers -------------------------------------------------------------

        private static bool TryGetMousePixels(
            DisplayPipeline display,
            out int clientX, out int clientY,
            out int pxGl, out int pyGl,
            out int vpW, out int vpH)
        {
            clientX = clientY = pxGl = pyGl = vpW = vpH = 0;
            try
            {
                RhinoView view = display.Viewport?.ParentView;
                if (view == null)
                {
                    return false;
                }

                System.Drawing.Point mp = view.ScreenToClient(Control.MousePosition);
                vpW = display.Viewport.Bounds.Width;
                vpH = display.Viewport.Bounds.Height;
                if (vpW <= 0 || vpH <= 0)
                {
                    return false;
                }

                clientX = mp.X;
                clientY = mp.Y;
                pxGl = clientX;
                // Flips to a bottom-left origin for depth readback. With a height of 600, client Y
                // 0 maps to 599, and Y 599 maps to 0.
                pyGl = vpH - clientY - 1;
                // A cursor outside the viewport rectangle fails, as does any exception above.
                if (pxGl < 0 || pxGl >= vpW || pyGl < 0 || pyGl >= vpH)
                {
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool TryHasPrevDepthHitAtCursor(
            ghgl.GLShaderComponentBase owner,
            int pxGl, int pyGl, int vpW, int vpH)
        {
            try
            {
                // Without a current GL context nothing is read, and the answer is "no hit", so the
                // ring still draws.
                if (!ghgl.GLShaderComponentBase.ActivateGlContext())
                {
                    return false;
                }
                float depth;
                if (ghgl.DepthReadbackHelper.TryReadPreviousDepthAtPixel(owner, pxGl, pyGl, vpW, vpH, out depth, 1))
                {
                    // Depth in [0, 0.999999) counts as geometry under the cursor, while values at
                    // or near 1.0 count as empty background.
                    return depth >= 0f && depth < 0.999999f;
                }
            }
            catch
            {
                // ignore; fall through
            }
            return false;
        }

        private static void DrawBillboardRing(
            DisplayPipeline display,
            int clientX, int clientY,
            Request req)
        {
            try
            {
                Rhino.Geometry.Line ray = display.Viewport.ClientToWorld(new Point2d(clientX, clientY));
                if (!ray.IsValid)
                {
                    return;
                }

                // Anchor the ring at the visible geometry when possible, otherwise at the
                // near ray hit; either way the plane stays perpendicular to the view ray.
                Point3d origin = display.Viewport.CameraLocation;
                Point3d rayAnchor;
                Vector3d viewDir;
                // The endpoint nearer the camera becomes the anchor, so viewDir always points away
                // from the camera into the scene.
                if (ray.From.DistanceToSquared(origin) <= ray.To.DistanceToSquared(origin))
                {
                    rayAnchor = ray.From;
                    viewDir = ray.To - ray.From;
                }
                else
                {
                    rayAnchor = ray.To;
                    viewDir = ray.From - ray.To;
                }

                if (!viewDir.IsValid || viewDir.Length <= 2.3283064365386963e-10 || !viewDir.Unitize())
                {
                    return;
                }

                double rayT = -1.0;
                if (req.ReferenceMesh != null && req.ReferenceMesh.IsValid)
                {
                    Vector3d delta = req.ReferenceMesh.GetBoundingBox(accurate: true).Center - rayAnchor;
                    // RhinoCommon's Vector3d.Multiply of two vectors is the dot product, so this
                    // is the mesh centre's distance along the unit ray. For example, a centre 50
                    // units ahead gives rayT = 50.
                    rayT = Rhino.Geometry.Vector3d.Multiply(delta, viewDir);
                }

                // A mesh centre behind the anchor, or no usable mesh, gives a non-positive rayT,
                // and the camera target's projection is tried instead.
                if (!(rayT > 2.3283064365386963e-10))
                {
                    try
                    {
                        Vector3d target = display.Viewport.CameraTarget - rayAnchor;
                        rayT = Rhino.Geometry.Vector3d.Multiply(target, viewDir);
                    }
                    catch { rayT = -1.0; }
                }

                if (!(rayT > 2.3283064365386963e-10))
                {
                    // Used when neither the mesh nor the camera target lies in front of the
                    // anchor.
                    rayT = 1000.0;
                }

                Point3d center = rayAnchor + viewDir * rayT;

                Vector3d xAxis, yAxis;
                if (!TryBuildBillboardFrame(viewDir, out xAxis, out yAxis))
                {
                    return;
                }

                Plane plane = new Plane(center, xAxis, yAxis);
                Circle circle = new Circle(plane, req.BrushRadiusWorld);

                int alpha = req.Alpha;
                if (alpha < 0) { alpha = 0; }
                if (alpha > 255) { alpha = 255; }

                Color baseColor = BrushOverlayColors.GetCursorColor(req.KeyDown, req.KeyCode);
                // The KeyDown/KeyCode colour keeps its RGB, and only its alpha is replaced.
                Color c = Color.FromArgb(alpha, baseColor);

                int thickness = req.ThicknessPx <= 0 ? 2 : req.ThicknessPx;
                display.DrawCircle(circle, c, thickness);

                // Each crosshair arm extends 12% of the radius both ways from the centre. A radius
                // of 5 gives arms 0.6 long on each side.
                double tick = req.BrushRadiusWorld * 0.12;
                Point3d hStart = center + xAxis * tick;
                Point3d hEnd = center - xAxis * tick;
                Point3d vStart = center + yAxis * tick;
                Point3d vEnd = center - yAxis * tick;
                display.DrawLine(new Rhino.Geometry.Line(hStart, hEnd), c, thickness);
                display.DrawLine(new Rhino.Geometry.Line(vStart, vEnd), c, thickness);
            }
            catch
            {
                // Overlay drawing must never crash Rhino's UI thread.
            }
        }

        /// <summary>Builds two unit axes perpendicular to the view direction and to each other.</summary>
        private static bool TryBuildBillboardFrame(Vector3d viewDir, out Vector3d xAxis, out Vector3d yAxis)
        {
            xAxis = Vector3d.Unset;
            yAxis = Vector3d.Unset;
            if (!viewDir.IsValid || viewDir.Length <= 2.3283064365386963e-10)
            {
                return false;
            }

            Vector3d dir = viewDir;
            if (!dir.Unitize())
            {
                return false;
            }

            // Pick a helper axis that is not nearly parallel to the view direction.
            Vector3d helper = Math.Abs(dir.Z) < 0.9 ? Vector3d.ZAxis : Vector3d.XAxis;
            xAxis = Vector3d.CrossProduct(helper, dir);
            if (!xAxis.Unitize())
            {
                // If the first cross product degenerates, the Y axis is tried before giving up.
                helper = Vector3d.YAxis;
                xAxis = Vector3d.CrossProduct(helper, dir);
                if (!xAxis.Unitize())
                {
                    return false;
                }
            }

            // dir and xAxis are perpendicular unit vectors, so this product is already unit
            // length, and Unitize only fails if it is degenerate.
            yAxis = Vector3d.CrossProduct(dir, xAxis);
            if (!yAxis.Unitize())
            {
                return false;
            }
            return true;
        }

    }
}
