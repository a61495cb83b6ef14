/*
 * Renders the painterly component in Rhino viewports and turns the mouse position into a
 * world-space brush point. Each mesh or wire draw pass pushes brush and HUD uniforms, shifts
 * cached clip-to-world matrices into current and previous slots, and draws through the base shader
 * component. After the mesh pass, the depth under the cursor is read, unprojected with the
 * previous matrix, and stored both on the instance and in a static cache for run-loop code. Static
 * flags and counts for the wire and sharp-edge overlays are pushed into one shared
 * GpuDisplayManager. The file also holds reset-timing log helpers, a stopwatch that does nothing
 * when disabled, global mode flags and a per-vertex curvature tint.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ghgl;
using Aurora.GpuDisplay;
using Grasshopper.Kernel;
using ILGPU;
using ILGPU.Runtime;
using PainterlyExpansion;
using PainterlyExpansion.PainterlyGPU;
using PainterlyExpansion.PainterlyTypes;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Runtime;
using PainterlyMesh = Aurora.PainterlyTypes.PainterlyMesh;
using PainterlyCompute = PainterlyExpansion.PainterlyGPU.PainterlyCompute;
using Aurora.PainterlyTypes;
using Aurora.Utilities;

using UserInputKernels = Aurora.PainterlyGPU.UserInputKernels;
using Color = System.Drawing.Color;
using System.Text;

namespace Aurora
{
    public partial class PainterlyBehaviors : GLShaderComponentBase
    {
        #region Interop / Overlay Export Additions

        /// <summary>True when wire segment overlay has new data to publish.</summary>
        public static bool eulerianWireBoxes = false;
        /// <summary>When true, merge Eulerian wire primitives into BeginSolve.</summary>
        public static bool eulerianWireIncludeSolve = true;
        /// <summary>Vertex count for wire segments (2 per box). 0 = none.</summary>
        public static int eulerianWireVertexCount = 0;
        /// <summary>True when wire segment overlay needs re-upload.</summary>
        public static bool eulerianWireDirty = false;
        /// <summary>True when the wire overlay draw pass should consume eulerianWireVertexCount.</summary>
        public static bool eulerianWireVisible = false;
        /// <summary>
        /// When true, sharp edges go to the GPU display stream in UpdateSharpEdgeStreamFromStatic.
        /// When false, DrawViewportWires draws them with DrawLines instead. The count, dirty and
        /// visible fields below feed that stream, and visibility only takes effect when this flag
        /// is also set.
        /// </summary>
        public static bool gpuSharpEdgeStream = true;
        public static int sharpEdgeVertexCount = 0;
        public static bool sharpEdgeDirty = false;
        public static bool sharpEdgeVisible = false;
        /// <summary>
        /// Set true once all display arrays for a frame are populated.
        /// </summary>
        public static bool interopFrameReady = false;

        /// <summary>
        /// Static, so every component instance writes overlay streams through this one manager.
        /// Both stream-update methods below call SyncDisplayStreamAliases after writing to it.
        /// </summary>
        private static readonly GpuDisplayManager _gpuDisplayManager =
            new GpuDisplayManager(null);
        #endregion

        #region GH Interop
        public static bool foldingBehaviour = true;
        private static DiagnosticsMode s_diagnosticsMode = DiagnosticsMode.Basic;
        private static ResetValidationMode s_resetValidationMode = ResetValidationMode.Production;
        private static readonly object s_diagLock = new object();
        private static readonly StringBuilder s_diagSb = new StringBuilder(4096);
        /// <summary>
        /// Marked volatile so a reader on another thread sees the most recently assigned string
        /// reference without taking a lock. It starts empty.
        /// </summary>
        private static volatile string s_diagSnapshot = string.Empty;

        /// <summary>
        /// A null label becomes "Unnamed Stage" and a negative duration is clamped to 0.
        /// WriteResetTimingSummary later sums and ranks these entries.
        /// </summary>
        private static void RecordOuterStageTiming(string label, long elapsedMs, ref ResetTimingState state)
        {
            state.outerStageTimings.Add(new KeyValuePair<string, long>(label ?? "Unnamed Stage", Math.Max(0L, elapsedMs)));
        }

        /// <summary>
        /// Idempotent: the first call ends the ResetDebugLog session and stores its profile, and
        /// later calls return that stored profile without ending anything again.
        /// WriteResetTimingSummary reads state.resetLogProfile directly, so its logging-profile
        /// line only carries real numbers once this has run.
        /// </summary>
        private static ResetDebugLog.ResetLogSessionProfile CloseResetLogSession(ref ResetTimingState state)
        {
            if (!state.resetLogSessionClosed)
            {
                state.resetLogProfile = ResetDebugLog.EndResetSession();
                state.resetLogSessionClosed = true;
            }

            return state.resetLogProfile;
        }

        /// <summary>
        /// Splits the total reset time into simulation wall time, named outer stages and a
        /// residual. Example: total 1200, simulation wall 900, outer entries "AuroraSimulation
        /// Wall"=900, A=150, B=100. Known is 250, gap is 1200-900=300, and residual is 300-250=50.
        /// </summary>
        private static void WriteResetTimingSummary(long totalResetMs, ref ResetTimingState state)
        {
            long knownOuterMs = 0L;

            for (int i = 0; i < state.outerStageTimings.Count; i++)
            {
                // The simulation wall entry is skipped because wall time already enters the gap
                // through auroraSimulationWallMs. Counting it here as well would subtract it
                // twice.
                if (string.Equals(state.outerStageTimings[i].Key, "AuroraSimulation Wall", StringComparison.Ordinal))
                {
                    continue;
                }

                knownOuterMs += Math.Max(0L, state.outerStageTimings[i].Value);
            }

            long gapMs = Math.Max(0L, totalResetMs - state.auroraSimulationWallMs);
            // Clamped so the residual reads 0 rather than negative when the named stages add up to
            // more than the gap.
            long unattributedMs = Math.Max(0L, gapMs - knownOuterMs);

            // Ranking is written only when at least one stage was recorded.
            if (state.outerStageTimings.Count > 0)
            {
                ResetDebugLog.WriteRankedTimings("RunReset", state.outerStageTimings, "Top outer timings:");
            }

            ResetDebugLog.Write(
                "RunReset",
                "Gap analysis | Total=" + totalResetMs +
                "ms | AuroraSimulation=" + state.auroraSimulationWallMs +
                "ms | OuterKnown=" + knownOuterMs +
                "ms | Gap=" + gapMs +
                "ms | Residual=" + unattributedMs + "ms");
            ResetDebugLog.Write(
                "RunReset",
                "Logging profile | Writes=" + state.resetLogProfile.WriteCount +
                " | WriteMs=" + state.resetLogProfile.WriteMs.ToString("0.###") +
                "ms | MeshSummaryMs=" + state.resetLogProfile.MeshSummaryMs.ToString("0.###") +
                "ms | NakedEdgeScanMs=" + state.resetLogProfile.NakedEdgeScanMs.ToString("0.###") +
                "ms | FormatMs=" + state.resetLogProfile.MeshSummaryFormatMs.ToString("0.###") + "ms");
        }

        /// <summary>
        /// Lightweight stopwatch that costs nothing when diagnostics are disabled.
        /// </summary>
        private struct DiagStopwatch
        {
            /// <summary>
            /// With _enabled false, every member returns early or reports 0, so no timestamps are
            /// taken. Because this is a struct, a copy carries its own state: stopping a copy does
            /// not stop the original.
            /// </summary>
            private readonly bool _enabled;
            private long _start;
            private long _elapsed;
            private bool _running;

            public DiagStopwatch(bool enabled)
            {
                _enabled = enabled;
                _start = 0L;
                _elapsed = 0L;
                _running = false;
            }

            public static DiagStopwatch StartNew(bool enabled)
            {
                DiagStopwatch sw = new DiagStopwatch(enabled);
                sw.Start();
                return sw;
            }

            /// <summary>
            /// A second Start while already running is ignored, so the segment start is not moved.
            /// Start after Stop resumes, and the earlier elapsed time is kept.
            /// </summary>
            public void Start()
            {
                if (!_enabled || _running) return;

                _running = true;
                _start = Stopwatch.GetTimestamp();
            }

            public void Stop()
            {
                if (!_enabled || !_running) return;

                long now = Stopwatch.GetTimestamp();
                // Adds this segment to the running total, so several Start/Stop pairs accumulate.
                _elapsed += now - _start;
                _running = false;
            }

            /// <summary>
            /// Clears all state even when disabled and leaves the watch stopped, unlike Restart.
            /// </summary>
            public void Reset()
            {
                _running = false;
                _start = 0L;
                _elapsed = 0L;
            }

            /// <summary>
            /// Restart zeroes the total and begins timing immediately. The disabled path only
            /// clears.
            /// </summary>
            public void Restart()
            {
                if (!_enabled)
                {
                    _running = false;
                    _start = 0L;
                    _elapsed = 0L;
                    return;
                }

                _elapsed = 0L;
                _start = Stopwatch.GetTimestamp();
                _running = true;
            }

            public long ElapsedMilliseconds
            {
                get
                {
                    if (!_enabled) return 0L;

                    long ticks = _elapsed;
                    if (_running)
                    {
                        ticks += Stopwatch.GetTimestamp() - _start;
                    }
                    // Converts timestamp ticks to whole milliseconds, truncating. Example:
                    // Frequency 10,000,000 and 25,000,000 ticks give 2500 ms.
                    return (long)(ticks * 1000.0 / Stopwatch.Frequency);
                }
            }
        }

        /// <summary>
        /// Writes only the listed vertex indices into preallocated flat arrays. Positions and
        /// normals use 3 floats per vertex and colours use 4, so the arrays must span the full mesh
        /// vertex count. Every listed index also needs an entry in mesh.Normals. Each index writes
        /// only its own slots, so the parallel loop needs no locking.
        /// </summary>
        private void PartialPackVertexData(List<int> activeVerts, Mesh mesh, float[] positions, float[] normals, float[] colors)
        {
            int meshVertCount = mesh.Vertices.Count;
            bool hasColors = mesh.VertexColors != null && mesh.VertexColors.Count == meshVertCount;
            // Paint mode applies only when activeRange covers every mesh vertex, so indexing it by
            // any vertex is in range.
            bool paintShaderMode = painterlyMesh != null &&
                painterlyMesh.activeRange != null &&
                painterlyMesh.activeRange.Count >= meshVertCount;

            Parallel.For(0, activeVerts.Count, index =>
            {
                int vertIdx = activeVerts[index];
                Point3f v = mesh.Vertices[vertIdx];
                positions[vertIdx * 3 + 0] = v.X;
                positions[vertIdx * 3 + 1] = v.Y;
                positions[vertIdx * 3 + 2] = v.Z;

                Vector3f n = mesh.Normals[vertIdx];
                normals[vertIdx * 3 + 0] = n.X;
                normals[vertIdx * 3 + 1] = n.Y;
                normals[vertIdx * 3 + 2] = n.Z;

                if (paintShaderMode)
                {
                    // In paint mode only the alpha slot is written, and the RGB slots keep
                    // whatever the array already held. The clamped paint amount is offset by 1e-6
                    // and negated, so 0 gives -0.000001 and 0.5 gives -0.500001. The value is
                    // always negative and cannot match a regular alpha in [0,1] from the other
                    // branch.
                    float paintAmount = Clamp01((float)painterlyMesh.activeRange[vertIdx]);
                    colors[vertIdx * 4 + 3] = -(paintAmount + 0.000001f);
                }
                else
                {
                    // Missing vertex colours, or a colour count that doesn't match the vertex
                    // count, fall back to opaque white.
                    Color c = hasColors ? mesh.VertexColors[vertIdx] : Color.White;
                    colors[vertIdx * 4 + 0] = c.R / 255f;
                    colors[vertIdx * 4 + 1] = c.G / 255f;
                    colors[vertIdx * 4 + 2] = c.B / 255f;
                    colors[vertIdx * 4 + 3] = c.A / 255f;
                }
            });
        }

        public override void DrawViewportMeshes(IGH_PreviewArgs args)
        {
            if (mesh != null && resetComplete)
            {
                // In async mode, outside a reset and while tempMesh exists, each draw adopts the
                // current faceInts for the preview and raises meshUpdated.
                if (asyncTest && !reset && tempMesh != null)
                {
                    if (polish)
                    {
                        if (tempMesh != null && tempMesh.IsValid)
                        {

                            previewFaceInts = faceInts;
                        }
                        else
                        {
                            previewFaceInts = faceInts;
                        }
                    }
                    else
                    {
                        previewFaceInts = faceInts;
                    }
                    meshUpdated = true;
                }

                // Vertex-colour shading is switched on only once a mesh exists and the reset has
                // completed.
                args.Display.DisplayPipelineAttributes.ShadingEnabled = true;
                args.Display.DisplayPipelineAttributes.ShadeVertexColors = true;
            }

            /* ---------- 1) Brush uniforms each draw ---------- */
            UpdateBrushUniforms(args.Display);

            /* ---------- 2) Draw the base POINT mesh ---------- */
            base.DrawViewportMeshes(args);

            // Runs after the base draw. Any exception from the context switch or the depth sample
            // is swallowed so the viewport keeps drawing.
            try
            {
                ActivateGlContext();
                TryUpdateMouseSampleFromPrevSelfDepth(args.Display);
            }
            catch
            {
                // Best-effort; mouse sample update must never break drawing.
            }
        }

        /// <summary>
        /// The wire stream is enabled only when both eulerianWireBoxes and eulerianWireVisible are
        /// true. Otherwise it is passed as disabled with the same count and arrays.
        /// </summary>
        private void UpdateEulerianWireStreamFromStatic()
        {
            _gpuDisplayManager.UpdateEulerianWireStream(
                eulerianWireBoxes && eulerianWireVisible,
                eulerianWireVertexCount,
                eulerianWirePositions,
                eulerianWireNormals,
                eulerianWireColors);
            SyncDisplayStreamAliases();
        }

        /// <summary>
        /// Visibility is always assigned. The dirty flag is only ever raised here, never cleared.
        /// </summary>
        public static void SetEulerianWireOverlayVisible(bool visible, bool markDirty = true)
        {
            eulerianWireVisible = visible;
            if (markDirty)
            {
                eulerianWireDirty = true;
            }
        }

        public static void SetSharpEdgeOverlayVisible(bool visible, bool markDirty = true)
        {
            sharpEdgeVisible = visible;
            if (markDirty)
            {
                sharpEdgeDirty = true;
            }
        }

        /// <summary>
        /// Clearing only hides the overlay. sharpEdgeVertexCount and the edge arrays are left as
        /// they are.
        /// </summary>
        private static void ClearSharpEdgeOverlayState(bool markDirty = true)
        {
            SetSharpEdgeOverlayVisible(false, markDirty);
        }

        private void UpdateSharpEdgeStreamFromStatic()
        {
            // Production sharp-edge upload mode relies on the backing registered-buffer set.
            // Rebuilding and re-registering them at the same editor threads can race renderer use.
            _gpuDisplayManager.ClearSharpEdgeDeviceBuffers();
            // Enabled only in GPU stream mode with the overlay visible. The last argument is 7
            // when dAnalysis is set and 6 otherwise.
            _gpuDisplayManager.UpdateSharpEdgeStream(
                gpuSharpEdgeStream && sharpEdgeVisible,
                sharpEdgeVertexCount,
                sharpEdgePositions,
                sharpEdgeNormals,
                sharpEdgeColors,
                dAnalysis ? 7f : (cAnalysis || stylizedStriations ? 6f : 6f));
            SyncDisplayStreamAliases();
        }

        /* =========================================================
         GL uniforms for effects  (brush / sharps / HUD / clip ring)
        ========================================================= */

        /* update uniforms (called each Sticky draw) */
        private void EnsureHudStream()
        {
            // Built once and reused on later calls. The positions form one triangle at (-1,-1),
            // (3,-1) and (-1,3) with z just under 1, which fully covers the [-1,1] square. Normals
            // and colours stay zero-filled.
            if (_hudStream != null) return;

            _hudPos = new float[9] { -1f, -1f, 0.999999f, 3f, -1f, 0.999999f, -1f, 3f, 0.999999f };
            _hudNrm = new float[9];
            _hudCol = new float[12];

            // All dirty flags start true so the first draw uploads every buffer.
            _hudStream = new GLSLViewModel.StreamMeshData(3, 0)
            {
                Positions = _hudPos,
                Normals = _hudNrm,
                Colors = _hudCol,
                PositionsDirty = true,
                NormalsDirty = true,
                ColorsDirty = true
            };
        }

        /* Compute a stable render-space scale & center from the current mesh/model */
        private void UpdateStriationScaleFromMesh(Mesh m)
        {
            // Null, invalid or empty meshes reset the centre to the origin and the scale to 1.
            if (m == null || !m.IsValid || m.Vertices.Count == 0)
            {
                _striCenter = new Point3f(0, 0, 0);
                _striPosScale = 1.0f;
                return;
            }

            BoundingBox bb = m.GetBoundingBox(true);
            _striCenter = new Point3f((float)bb.Center.X, (float)bb.Center.Y, (float)bb.Center.Z);

            // Height (in model units) the shader is optimized for:
            Vector3d diag = bb.Max - bb.Min;
            // Uses the largest bounding-box extent as the model size.
            double baseSize = Math.Max(diag.X, Math.Max(diag.Y, diag.Z));
            double optH = 500.0; // what you tuned _stri* for
                                 // Convert from millimeters to doc units:
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            if (doc != null)
                optH *= RhinoMath.UnitScale(UnitSystem.Millimeters, doc.ModelUnitSystem);

            // Scale maps the model size onto the tuned height. Example: in a millimetre document,
            // a 2000 mm model gives 500/2000 = 0.25. In a metre document, optH becomes 0.5, so a 2
            // m model also gives 0.25. The 1e-9 floor avoids dividing by zero for a degenerate
            // box.
            _striPosScale = (float)(optH / Math.Max(baseSize, 1e-9));
        }
        private static void ClearPrevDepthMouseCache()
        {
            // Leaves the cache invalid with unset sample and direction, and a tick of 0.
            _prevDepthMouseValid = false;
            _prevDepthMouseSample = Point3d.Unset;
            _prevDepthMouseDir = Vector3d.Unset;
            _prevDepthMouseTick = 0;
        }

        private static void SetPrevDepthMouseCache(Point3d sample, Vector3d dir)
        {
            // The cache counts as valid only for a valid sample and a valid, non-zero direction.
            // The tick records when it was set, using Environment.TickCount.
            _prevDepthMouseValid = sample.IsValid && dir.IsValid && dir.Length > 0.0;
            _prevDepthMouseSample = sample;
            _prevDepthMouseDir = dir;
            _prevDepthMouseTick = Environment.TickCount;
        }

        /// <summary>
        /// Keep inverse(world->clip) caches fresh every viewport frame regardless of run/reset state.
        /// </summary>
        private void UpdateClipToWorldCache(DisplayPipeline display)
        {
            if (display == null)
            {
                return;
            }

            // Rhino column-major, no vertical flip.
            var clipMatrix = display.GetOpenGLWorldToClip(true);
            // A missing matrix or one that isn't 4x4 leaves both cached slots untouched.
            if (clipMatrix == null || clipMatrix.Length != 16)
            {
                return;
            }

            var worldToClip = OpenGLColumnMajorToTransform(clipMatrix);
            // A singular world-to-clip matrix also leaves both slots as they were.
            if (!worldToClip.TryGetInverse(out Transform clipToWorld))
            {
                return;
            }

            // Shift current valid frame into "prev" before overwriting current.
            _clipToWorldPrev = _clipToWorldCurr;
            // Previous-slot validity follows whether the matrix being shifted out was valid. Both
            // DrawViewportMeshes and DrawViewportWires reach this through UpdateBrushUniforms, so
            // each pass shifts the slots and "prev" holds the matrix from the preceding pass.
            _clipToWorldPrevValid = _clipToWorldCurr.IsValid;
            _clipToWorldCurr = clipToWorld;
        }

        /// <summary>
        /// Self-baked depth path:
        /// 1) read authoritative prev-frame depth from render target,
        /// 2) unproject using prev-frame clip->world,
        /// 3) cache result for run-loop consumers.
        /// No mesh-intersection fallback; any failure returns false.
        /// </summary>
        private bool TryUpdateMouseSampleFromPrevSelfDepth(DisplayPipeline display)
        {
            try
            {
                if (display == null) return false;
                // Without a valid previous matrix there is nothing consistent to unproject the
                // previous depth with.
                if (!_clipToWorldPrevValid || !_clipToWorldPrev.IsValid) return false;
                RhinoView view = display.Viewport?.ParentView;
                if (view == null) return false;

                // ---------------------------------
                // 1) Screen position (Windows Forms, top-left)
                // ---------------------------------
                System.Drawing.Point cursor = view.ScreenToClient(Control.MousePosition);

                // Viewport size is used both for bounds checks and for pixel-to-clip conversion.
                int viewportWidth = display.Viewport.Bounds.Width;
                int viewportHeight = display.Viewport.Bounds.Height;
                if (viewportWidth <= 0 || viewportHeight <= 0)
                    return false;

                int mouseX = cursor.X;                     // left → right
                // Flips Windows' top-left origin to the bottom-left origin used for depth reads.
                // Example: height 800, cursor.Y 0 gives mouseY 799, and cursor.Y 799 gives 0.
                int mouseY = viewportHeight - cursor.Y - 1; // top → bottom → bottom-left

                // Hit-bounds guard
                if (mouseX < 0 || mouseX >= viewportWidth ||
                    mouseY < 0 || mouseY >= viewportHeight)
                    return false;

                // ---------------------------------
                // 2) Self-baked depth (authoritative: previous frame render depth)
                // ---------------------------------
                if (!DepthReadbackHelper.TryReadPreviousDepthAtPixel(
                    this, mouseX, mouseY, viewportWidth, viewportHeight, out float d0))
                    return false;

                // ---------------------------------
                // 3) Unproject screen → world (prev-frame canonical path)
                // ---------------------------------
                if (!TryUnprojectMouseFromDepth(
                    mouseX, mouseY, viewportWidth, viewportHeight,
                    d0, _clipToWorldPrev, out Point3d hit))
                    return false;

                // ---------------------------------
                // 4) Camera direction (unitized)
                // ---------------------------------
                Vector3d dir;
                // If the projection query throws, the direction falls back to camera-to-hit, the
                // same as the perspective case.
                try
                {
                    // In parallel projection every view ray shares the camera direction. In
                    // perspective, the ray runs from the camera to the hit point.
                    dir = display.Viewport.IsParallelProjection
                        ? display.Viewport.CameraDirection
                        : hit - display.Viewport.CameraLocation;
                }
                catch
                {
                    dir = hit - display.Viewport.CameraLocation;
                }

                // A near-zero direction is rejected, which happens when the hit coincides with the
                // camera location.
                if (!dir.IsValid || dir.Length <= RhinoMath.ZeroTolerance)
                    return false;
                if (!dir.Unitize())
                    return false;

                // ---------------------------------
                // 5) ONLY state mutation
                // ---------------------------------
                mouseSample = hit;
                // Instance state changes only on success. Any earlier false return leaves the last
                // good mouseSample and activeMouse in place.
                activeMouse = true;

                // Stores the unit view direction for the brush path, next to the sample.
                _latestBrushCamDir = dir;

                // Shared cache for non-owning consumers.
                SetPrevDepthMouseCache(hit, dir);

                return true;
            }
            catch
            {
                // Any exception yields false, just like an ordinary rejection.
                return false;
            }
        }

        private bool TryUnprojectMouseFromDepth(
    double mouseX, double mouseY,
    int viewportWidth, int viewportHeight,
    float depth01,
    Transform clipToWorld,
    out Point3d hitWorld)
        {
            // Set before any check so every false return leaves hitWorld unset.
            hitWorld = Point3d.Unset;

            if (!clipToWorld.IsValid)
                return false;

            if (viewportWidth <= 0 || viewportHeight <= 0)
                return false;

            // Background / no-geometry
            if (depth01 >= 0.999999f)
                return false;
            // Depth at or above 0.999999 is treated as background, and negative depth is rejected.
            // Only values in [0, 0.999999) are unprojected.
            if (depth01 < 0f)
                return false;

            // ---- Screen → clip XY ----
            // X: 0 → 1, Y: bottom → top
            double ndcX = (mouseX + 0.5) / viewportWidth;
            // Adding 0.5 samples the pixel centre. Example: width 800 and mouseX 399 give ndcX
            // 0.49938, which becomes clipX -0.00125.
            double ndcY = (mouseY + 0.5) / viewportHeight;

            // Still guarded because the two coordinates arrive as doubles and could lie outside
            // the viewport.
            if (ndcX < 0.0 || ndcX > 1.0 || ndcY < 0.0 || ndcY > 1.0)
                return false;

            // Maps [0,1] to the [-1,1] clip range, as the depth is mapped below.
            double clipX = (ndcX * 2.0) - 1.0;
            double clipY = (ndcY * 2.0) - 1.0;

            // ---- Self-baked depth → clip Z ----
            // depth01 ∈ [0,1] → clipZ ∈ [-1,1]
            double clipZ = (depth01 * 2.0) - 1.0;


            // ---- Unproject clip → world (perspective divide included) ----
            Point4d clip = new Point4d(clipX, clipY, clipZ, 1.0);

            // Full 4x4 multiply of the homogeneous clip point. W is kept for the perspective
            // divide.
            Point4d world = new Point4d(
                clipToWorld.M00 * clip.X + clipToWorld.M01 * clip.Y + clipToWorld.M02 * clip.Z + clipToWorld.M03 * clip.W,
                clipToWorld.M10 * clip.X + clipToWorld.M11 * clip.Y + clipToWorld.M12 * clip.Z + clipToWorld.M13 * clip.W,
                clipToWorld.M20 * clip.X + clipToWorld.M21 * clip.Y + clipToWorld.M22 * clip.Z + clipToWorld.M23 * clip.W,
                clipToWorld.M30 * clip.X + clipToWorld.M31 * clip.Y + clipToWorld.M32 * clip.Z + clipToWorld.M33 * clip.W
            );

            // A W close to zero would place the point at infinity, so the sample is rejected.
            if (Math.Abs(world.W) < 1e-10)
                return false;

            // Perspective divide gives the world point. For a parallel view W stays near 1, so
            // this barely changes the result.
            hitWorld = new Point3d(
                world.X / world.W,
                world.Y / world.W,
                world.Z / world.W
            );

            return true;
        }


        private void UpdateBrushUniforms(DisplayPipeline display = null)
        {
            // Works on uniform set 0 of the model. These values are re-added on every mesh and
            // wire draw.
            GLSLViewModel.UniformsAndAttributes ua = _model.GetUniformsAndAttributes(0);


            // Hard-wired true, so _brushEnabled is always sent as 1.
            bool mouseActive = true;

            /* ring colour from keycode */
            System.Drawing.Color ringCol = Color.FromArgb(120, 120, 120);
            // The ring is grey unless a key is held and keycode is 0, 1, 2 or 5. Any other held
            // key keeps it grey.
            if (keydown)
            {
                switch (keycode)
                {
                    case 0: ringCol = System.Drawing.Color.CornflowerBlue; break;
                    case 1: ringCol = System.Drawing.Color.DeepPink; break;
                    case 2: ringCol = System.Drawing.Color.ForestGreen; break;
                    case 5: ringCol = System.Drawing.Color.Orange; break;
                }
            }

            // Radius is mRad divided by 1.9, floored at 1e-4. Example: mRad 3.8 gives 2.0.
            float brushRadius = Math.Max((float)mRad / 1.9f, 1e-4f); // world units
            ua.AddUniform("_brushEnabled", new int[] { mouseActive ? 1 : 0 });
            ua.AddUniform("_brushRadius", new float[] { brushRadius });
            // Math.Max(1.8f, 0.005f) always evaluates to 1.8.
            ua.AddUniform("_brushRingWidth", new float[] { Math.Max(1.8f, 0.005f) });
            ua.AddUniform("_brushFillOpacity", new float[] { 0.32f });
            ua.AddUniform("_brushColor", new Point3f[] { new Point3f(ringCol.R / 255f, ringCol.G / 255f, ringCol.B / 255f) });
            // Shell offset is 1% of the radius with a 0.05 floor, and the camera offset is 2% with
            // a 0.02 floor. Example: radius 2 gives a shell offset of 0.05 (the floor, since 0.02
            // is smaller) and a camera offset of 0.04.
            ua.AddUniform("_brushShellOffset", new float[] { Math.Max(brushRadius * 0.01f, 0.05f) });
            ua.AddUniform("_brushCamOffset", new float[] { Math.Max(brushRadius * 0.02f, 0.02f) });
            ua.AddUniform("_brushRingBoost", new float[] { 0.1f });

            ua.AddUniform("_hudEnabled", new int[] { 1 });
            ua.AddUniform("_hudRingWidthPx", new float[] { 2.25f });
            ua.AddUniform("_hudAlpha", new float[] { 0.8f });
            // Uses the centre computed by UpdateStriationScaleFromMesh, which is the origin before
            // any mesh has been measured.
            ua.AddUniform("_hudRefWorld", new Point3f[] { _striCenter });
            // With no display, both the _clipToWorld uniform and the cache shift are skipped.
            if (display != null)
            {
                TryAddClipToWorldUniform(ua, display);
            }
        }

        /// <summary>
        /// Per-frame uniform for Sticky's depth-aware brush path.
        /// </summary>
        private void TryAddClipToWorldUniform(GLSLViewModel.UniformsAndAttributes ua, DisplayPipeline display)
        {
            try
            {
                if (display == null) return;

                // 🔹 refresh prev/current clip caches
                UpdateClipToWorldCache(display);

                // Same matrix convention as UpdateClipToWorldCache:
                // Rhino column-major, no vertical flip.
                var clipMatrix = display.GetOpenGLWorldToClip(true);
                if (clipMatrix == null || clipMatrix.Length != 16)
                    return;

                var worldToClip = OpenGLColumnMajorToTransform(clipMatrix);
                // Recomputes the same inverse that UpdateClipToWorldCache just stored in the
                // current slot.
                if (!worldToClip.TryGetInverse(out Transform clipToWorld))
                    return;

                ua.AddUniform("_clipToWorld", new[] { new Mat4(clipToWorld) });

                // Success clears the global error flag. Each exception sets it and appends another
                // line to Message.
                error = false;
            }
            catch (Exception ex)
            {
                error = true;
                Message += $"\n{ex.Message}";
            }
        }

        /// <summary>
        /// OpenGL stores column c, row r at m[c*4 + r], so Rhino's row-major element Mrc reads that
        /// index. Example: M03 is m[12], the X translation.
        /// </summary>
        private static Transform OpenGLColumnMajorToTransform(float[] m)
        {
            var t = Transform.Identity;

            t.M00 = m[0]; t.M01 = m[4]; t.M02 = m[8]; t.M03 = m[12];
            t.M10 = m[1]; t.M11 = m[5]; t.M12 = m[9]; t.M13 = m[13];
            t.M20 = m[2]; t.M21 = m[6]; t.M22 = m[10]; t.M23 = m[14];
            t.M30 = m[3]; t.M31 = m[7]; t.M32 = m[11]; t.M33 = m[15];

            return t;
        }

        /* =========================================================
         Existing behaviour: curve overlays etc.  (unchanged)
        ========================================================= */
        public override void DrawViewportWires(IGH_PreviewArgs args)
        {
            // An exception from the uniforms or the base draw ends the method, so guide curves and
            // CPU sharp edges are skipped for that pass.
            try
            {
                UpdateBrushUniforms(args.Display);
                base.DrawViewportWires(args);
            }
            catch (Exception)
            {
                return;
            }
            if (keydown)
            {
                // Guide curves draw only while a key is held, the mouse sample is active and no
                // reset is running.
                if (activeMouse && !reset && resetComplete)
                {
                    if (guideCurves.Count > 0 && resetComplete)
                    {
                        foreach (var item in guideCurves)
                        {
                            args.Display.DrawCurve(item.curve, item.color, item.thickness);
                        }
                    }
                }
            }

            if (asyncTest)
            {
                if (!reset)
                {
                    // Outside a reset, the displayed edges follow the latest _SharpEdges. During a
                    // reset, the last displayed set stays on screen.
                    _DisplaySharpEdges = _SharpEdges;
                }
            }

            // Sharp-edge viewport draw belongs in the viewport-wire path.
            if (!gpuSharpEdgeStream)
            {
                // The CPU path needs polish mode and a non-empty _SharpEdges, but it draws
                // _DisplaySharpEdges.
                if (polish && _SharpEdges != null && _SharpEdges.Length > 0)
                {
                    Color c = Color.LightBlue;
                    int thickness = 5;

                    if (cAnalysis || stylizedStriations)
                    {
                        c = Color.DeepPink;
                        thickness = 4;
                    }
                    // Checked last, so dAnalysis overrides the pink style. Example: with cAnalysis
                    // and dAnalysis both set, edges draw white at thickness 6.
                    if (dAnalysis)
                    {
                        c = Color.White;
                        thickness = 6;
                    }
                    args.Display.DrawLines(_DisplaySharpEdges, c, thickness);
                }
            }

        }
        #endregion
        #region UI / Mode Globals

        /// <summary>
        /// Expiration check
        /// </summary>
        public static bool expirationCheck = false;
        public static DateTime expiration = new DateTime(2026, 2, 1);
        public static DisplayMaterial mat = new DisplayMaterial();
        public static string rTreeRebuild = "";
        public static string rTreeOld = "";
        public static bool run = false;
        public static bool runGPU = true;
        public static bool mouseForce = false;
        public static bool polish = false;
        public static bool updateAnalysis = true;
        public static bool eulerianBehaviour = false;

        public static bool stylizedStriations = false;
        public static bool noAnalysis = true;
        public static bool cAnalysis = false;
        public static bool dAnalysis = false;

        public static double minAngle = 0.0f;
        public static double maxAngle = 35.0f;

        private static bool _outputMeshDirty = true;
        private static bool _lastSolveRunState = false;

        private static bool _forcePreviewStreamRefresh = true;
        private static bool _allowMainInteropSteadyState = true;
        private static bool _runtimeMeshPossiblyModified = false;

        public static List<string> devs = new List<string>();
        #endregion
        #region Painting State Globals


        public static bool paintOnly = false;

        public static int keycount = 0;
        public static List<Curve> curves = new List<Curve>();
        public static List<Curve> fCurves = new List<Curve>();

        public static bool updateCol = false;


        public static bool error = false;

        public static string eM = "Test";

        public static List<Point3d> _displayPoints = new List<Point3d>();
        public static List<int> retainedDisplayVerts = new List<int>();
        public static bool pendingFinalDisplaySync = false;
        public static bool useHostRetainedDisplayPack = false;
        public static bool forceFullHostPackForFinalDisplay = false;
        private static int _previousSearchCount = 0;
        private static int _previousMoveCount = 0;
        #endregion
        #region Threading and Update Globals

        /// <summary>
        /// The expire async
        /// </summary>
        public static bool expireAsync = false;
        public static bool runAsync = true;
        /// <summary>
        /// The draw methods read these flags: DrawViewportMeshes needs resetComplete, and curve
        /// overlays also need reset to be false.
        /// </summary>
        public static bool reset = false;

        public static bool runReset = false;
        public static bool resetComplete = false;

        public static bool _isWarmingMesh = false;
        public static bool _isWarmComplete = false;
        #endregion
        #region Mouse State Globals

        // Shared read-only cache of latest valid mouse sample/direction (set on UI update path).
        // Used by run-loop consumers (e.g., GPU splits) to avoid recomputing picks.
        private static bool _prevDepthMouseValid = false;
        /// <summary>
        /// Written by SetPrevDepthMouseCache and cleared by ClearPrevDepthMouseCache. The tick says
        /// when the sample was taken.
        /// </summary>
        private static Point3d _prevDepthMouseSample = Point3d.Unset;
        private static Vector3d _prevDepthMouseDir = Vector3d.Unset;
        private static int _prevDepthMouseTick = 0;
        #endregion
        public partial class AuroraSimulation
        {
            public int CurrentIteration;

            private static ResetReuseCache s_resetReuseCache;

            private static CachedRuntimeKernelArtifacts s_runtimeKernelCache;

            private static bool s_resetStatusThrottleEnabled;
            private static bool s_resetStatusCallbackEnabled;
            private static long s_lastResetStatusElapsedMs;
            private static double s_lastResetStatusProgress;
            private static int s_resetStatusPostCount;

            public bool Grow;

            public int MaxVertexCount;

            public Point3d Attractor;

            public bool UseRTree;

            public RTree _rTree;

            public double EdgeLengthWeight;



            public double CollisionDistance;

            public double CollisionWeight;
            public double BendingResistanceWeight;


            public int activeCount; //active count on gpu
            public List<int> activeHE;
            public List<bool> visitedVert;
            public List<float> activeRange;

            private List<Point3f> pV = new List<Point3f>();
            private List<MeshFace> pF = new List<MeshFace>();

            public static bool[] activeFlags;

            // Color

            public List<Color> cols;

            // General Information

            public List<float> edgeRange;
            public List<float> curvature;

            public float[] curvatureA;

            public float[] curvatureB;

            public List<int>[] mouseIndices;

            public Vector3[] lastSample;

            public int lastSampleIndex;

            public int maxSamples;

            public bool calculateTopology;

            public VertexFaceTopology vFT;

            public AdjacentFaceTopology aFT;

            public FaceVertices fV;

            public List<Rhino.Geometry.Vector3d> totalWeightedMoves;
            public List<Rhino.Geometry.Vector3d> paintVecs = new List<Rhino.Geometry.Vector3d>();

            public List<double> totalWeights;

            List<Vector3d> velocities;


            #region CPU Spatial Hashing Members

            public string gpuDiagnostics = string.Empty;

            private const int TimingSplitFaces = 0;
            private const int TimingClearForces = 1;
            private const int TimingEdgeForces = 2;
            private const int TimingSpatialSearch = 3;
            private const int TimingBendingEulerian = 4;
            private const int TimingProcessUserInput = 5;
            private const int TimingBuildMesh = 6;
            private const int TimingCoveredStages = 7;
            private const int TimingUntrackedOverhead = 8;
            private const int TimingUpdateTotal = 9;

            public List<string> diagnosticTitles;

            public List<int> timing;

            public List<Point3d> points;

            private const int LargeProductionFastAuditFaceThreshold = 1000000;
            private const int ProductionTinyFaceSampleLimit = 65536;
            #region GPU spatial hash
            /// <summary>
            /// Member variables for GPU spatial hash optimization
            /// </summary>
            public SpatialHash gpuHash;
            public List<Point3d> ptBounds;
            #endregion

            // MATERIAL MODEL            
            public float[] colDist;
            public float[] bendingWeights;
            public HalfEdgeGPU[] halfedges;
            public List<Vector3> normals = new List<Vector3>();
            public float[] averageCurvature;

            public VertexTopology gpuTopology;
            public int[,] vertexNeighbors;
            public int[] vertexNeighborCount;
            public int[,] adjacentFaces;
            public int[,] vertexFaces;
            public int[] vertexFaceCount;
            public int[,] faceVertices;
            public int[,] topoFaces;
            public int[,] topoVerts;
            public PainterlyCompute pCompute;
            public PainterlyMesh RuntimePainterlyMesh;

            public int3[] offsets3D;

            public bool enableAtt;
            public SpatialHash attHash;
            public List<Point3d> attBounds;
            public Vector3[] minAttBounds;
            public Vector3[] gpuVerts;
            public float[] gpuActiveRange;
            public int[] gpuActiveIndices;
            public Vector3[] gpuVecs;
            public float[] gpuWeights;
            public Vector3[] minBounds;
            public Vector3[] attNormals;
            public Vector3[] attVerts;
            private BoundingBox bbox;
            #endregion
            #region GPU Pipeline
            private Action<Index1D,
                                       ArrayView<Vector3>,
                                       ArrayView<Vector3>,
                                       ArrayView2D<int, Stride2D.DenseX>,
                                       ArrayView<int>,
                                       ArrayView<float>> curvatureKernel;

            private int[] _faceStamp;                // last-seen epoch per mesh face
            private int _faceStampEpoch;             // current epoch counter

            private PainterlyKernelCluster kernelCluster;
            private UserInputKernels userInputKernels;

            /// <summary>
            /// Per-vertex curvature analysis that tints the vertex colours.
            /// </summary>
            private void curvatureAnalysis(Rhino.Geometry.Mesh m)
            {


                double[] curve = new double[m.Vertices.Count];
                // Rebuilt on every call and zero-filled to the vertex count, so the parallel loop
                // can assign by index. Each index is written by one iteration only.
                curvature = new List<float>();
                curvature.AddRange(new float[m.Vertices.Count]);

                Parallel.For(0, m.Vertices.Count, i =>
                {
                    // Neighbours are found through topology vertices. Each neighbour's normal is
                    // taken from the first mesh vertex mapped to it.
                    int[] adjVert = m.TopologyVertices.ConnectedTopologyVertices(m.TopologyVertices.TopologyVertexIndex(i));
                    Vector3d n1 = m.Normals[i];
                    /*Calc Curvature*/
                    double sumAngle = 0;
                    for (int j = 0; j < adjVert.Length; j++)
                    {
                        Vector3d n2 = m.Normals[m.TopologyVertices.MeshVertexIndices(adjVert[j])[0]];
                        Plane pp = new Plane(m.Vertices[i], Vector3d.CrossProduct(n1, n2));
                        // Each angle is divided by the neighbour count, so the sum becomes the
                        // mean normal deviation in radians.
                        double angle = Vector3d.VectorAngle(n1, n2, pp) / adjVert.Length;

                        // Angles of 0.0001 radians or less add nothing, which filters near-flat
                        // neighbours.
                        if (angle > 0.0001)
                        {
                            sumAngle += angle;
                        }
                        else
                        {
                            sumAngle += 0.0d;
                        }

                    }
                    // Square root of the mean angle, scaled by 180/π. Example: a mean of 0.01 rad
                    // gives sqrt 0.1, about 0.316, which becomes about 18.1.
                    curvature[i] = (float)(System.Math.Sqrt(sumAngle) * (180.0 / System.Math.PI));
                });
                // The threshold is four times the mean of the first pass, taken before any value
                // is reshaped.
                double av = curvature.Average() * 4.0f;

                Parallel.For(0, m.Vertices.Count, i =>
                {
                    // Raised to the power 1.3 and truncated to an integer. Example: 18.1 becomes
                    // about 43.1, then 43. Any value below 1 becomes 0.
                    curvature[i] = (float)((int)Math.Pow((double)curvature[i], 1.3));
                    // Values below the threshold are normalised into [0,1), and the rest clamp to
                    // 1. If every value is 0, the threshold is also 0 and every vertex clamps to
                    // 1.
                    if (curvature[i] < av)
                    {
                        curvature[i] /= (float)(av);
                    }
                    else
                    {
                        curvature[i] = 1.0f;
                    }

                    // cols must hold at least one entry per vertex. Red rises and green falls with
                    // curvature, and blue is kept. Example: 0 gives red 0, green 255, and 1 gives
                    // red 255, green 0.
                    int cVal = System.Convert.ToInt32(255.0f * (1.0f - curvature[i]));
                    cols[i] = Color.FromArgb(255 - cVal, cVal, (int)cols[i].B);
                });
            }
            #endregion
        }

    }
}
