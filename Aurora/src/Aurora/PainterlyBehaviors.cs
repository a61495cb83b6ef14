/*
 * Defines a Grasshopper component, built on a GL shader base, that holds the static brush, mesh,
 * key and analysis state shared by the sculpting behaviours. It builds two context menus: one for
 * the behaviour flags, spatial search choice and shader modes, and one for the diagnostics level,
 * report rate and reset validation level. Menu clicks write shared flags or call setters. Those
 * setters keep each instance field and its static mirror in step and call ExpireSolution.
 * Diagnostics text passes through a throttle and a duplicate filter before it reaches Message, and
 * verbose text is built in a locked buffer and published as a snapshot. The three settings are
 * saved with the document and restored within range on load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Rhino.Display;
using Rhino.Geometry;
using ghgl;
using System.Diagnostics;
using PainterlyExpansion;
using PainterlyExpansion.PainterlyTypes;
using ILGPU;
using Aurora.Utilities;

namespace Aurora
{
    #pragma warning disable CS0184
    [Guid("032a526e-d3a9-47a7-b1a3-5168aec02d41")]
    public partial class PainterlyBehaviors : GLShaderComponentBase
    {
        private bool _isPainterlyActive = false;
        /// <summary>
        /// Instance copy of the reset validation level. SetResetValidationMode and Read copy it
        /// into s_resetValidationMode, and it is saved under
        /// "PainterlyBehaviors.ResetValidationMode".
        /// </summary>
        private ResetValidationMode _resetValidationMode;

        // Diagnostics message throttling.
        private long _lastDiagnosticsPostTick = 0L;

        /// <summary>
        /// Instance copy of the diagnostics level. SetDiagnosticsMode and a successful Read copy it
        /// into s_diagnosticsMode, and DiagnosticsTimingsEnabled and DiagnosticsVerboseEnabled read
        /// that static copy.
        /// </summary>
        private DiagnosticsMode _diagnosticsMode = DiagnosticsMode.Basic;
        /// <summary>
        /// Minimum gap between posted diagnostics messages, in milliseconds. A value of 0 makes
        /// DiagnosticsPollTicks 0, so ShouldPostDiagnosticsNow lets every call through.
        /// </summary>
        private int _diagnosticsPollMs = 100;
        /// <summary>
        /// Last text written to Message. PostDiagnosticsMessage skips any message that matches it
        /// exactly.
        /// </summary>
        private string _lastDiagnosticsMessage = string.Empty;

        private const int TimingCoveredStages = 7;
        private const int TimingUntrackedOverhead = 8;
        private const int TimingUpdateTotal = 9;

        // Shader Buffers
        // ----------------------------------
        private GLSLViewModel.StreamMeshData _stream;
        private int[] _indices;
        private float[] _pos, _nrm, _col;

        //shader buffers
        private GLSLViewModel.StreamMeshData _eulerianWireStream;
        private float[] _eWirePos;
        private float[] _eWireNrm;
        private float[] _eWireCol;

        //shader buffers
        private GLSLViewModel.StreamMeshData _sharpEdgeStream;
        private float[] _sEdgePos;
        private float[] _sEdgeNrm;
        private float[] _sEdgeCol;

        //post process mesh line and color data
        public static float[] eulerianWirePositions, eulerianWireNormals, eulerianWireColors;

        //post process mesh line and color data
        public static float[] sharpEdgePositions, sharpEdgeNormals, sharpEdgeColors;

        AuroraShortcutController _shortcuts;


        public static bool rTreeTest;
        public static double pForce;
        public static int analysisMode;

        public static double[] updateAnalysisCheck;

        public static Plane dPlane;
        public static int iteration;

        public static Mesh mesh;
        public static Mesh tempMesh;
        public static int[] previewFaceInts;
        public static int[] faceInts;

        public static Line[] _SharpEdges;
        public static Line[] _DisplaySharpEdges;

        public static List<Color> _color;

        public static List<float> _activeRange;
        public static bool updatePreviewColor;

        public static AuroraSimulation painterlyMesh;

        public static PainterlyExpansion.PainterlyGPU.PGPU _lastContext;
        public static Vector3[] _lastVecs;
        public static Vector3[] _AsynclastVecs;


        public static bool activeMouse;
        public static Point3d mouseSample;
        public static double mRad;
        public static double sculptingForce;
        public static double eFalloff;
        public static bool edgeMode; //for the folding behaviour;

        public static double paintforce;

        //mouse inpput attributes
        public static List<Point3d> mSampleToProcess;
        public static bool asyncTest;


        public static bool meshUpdated;

        private List<GuideCurve> guideCurves;

        private int frameCount;
        private List<int> frameSpan; //list of frames to delay the process by

        //key strokes
        public int keyCount;
        public int keycode;
        /// <summary>
        /// Each virtual-key code sits at the same position as its pressed flag in vk_bools. Both
        /// lists hold ten entries in the same order, so an entry added or moved in one must change
        /// the other too.
        /// </summary>
        public List<int> vk_keys = new List<int>{
            17, //ctrl
            18, //alt
            16, //shift,
            80, //P - polish
            88, //X - expand/contract
            49, //1 - yank
            50, //2 - pinch
            51,  //3 - relax,
            187, //+ - increase smoothing
            109, //- - decrease smoothing
        };
        public List<int> vk_Combos;
        public List<bool> vk_bools = new List<bool>()
        {
            false, //ctrl
            false, //alt
            false, //shift,
            false, //P - polish
            false, //X - expand/contract
            false, //1 - yank
            false, //2 - pinch
            false, //3 - relax,
            false, //+ - increase smoothing
            false, //- - decrease smoothing
        };
        /// <summary>
        /// Same codes as the first three entries of vk_keys, kept as constants so they can be named
        /// directly.
        /// </summary>
        public const int vk_control = 17;
        public const int vk_alt = 18;
        public const int vk_shift = 16;

        public static List<Vector3d> camDirections;
        public static bool keydown;
        private string _resetStatus = "";

        private object _resetLock = new object();

        public static bool coolActive;

        public static bool activeEdge;
        public static double borderRange;

        public static int activeVertices;
        public static double edgeLength;
        public static int maxVertexCount;

        public static bool activeFold;
        public static double fForce;
        public static double fDist;
        public static double fFall;


        public static List<string> _diagnostics;
        public static List<int> _timing;
        public static string timingDiagnostics;

        public static string _ResetTimer;
        
        CancellationTokenSource _resetCancellation;
        Task _resetTask;
        long _lastResetStatusPostTicks = 0;
        private double _lastResetStatusProgress = -1.0;
        private string _lastResetStatusLabel = string.Empty;
        private string _lastResetStatusDetailA = string.Empty;
        private string _lastResetStatusDetailB = string.Empty;

        const int ResetStatusStageWidth = 42;
        const int ResetStatusDetailWidth = 42;

        //intersection culling mesh - to avoid conflicts
        public static Mesh intersectMesh;
        Task<Mesh> _warmMeshTask;
        int _lastWarmIteration;
        CancellationTokenSource _warmMeshCTS;
        public static List<int> updateVerts;
        public static int[] activeFaces;

        private int _lastIndexValue = -1;

        const float _striReferenceMM = 500f; // reference diagonal length for "standard" brick sizes
        Point3f _striCenter     = new Point3f(0f, 0f, 0f);
        float   _striPosScale   = 1f;

        Vector3d _latestBrushCamDir = Vector3d.ZAxis;

        /// <summary>
        /// Both start as identity. The previous-frame valid flag starts false, so no earlier
        /// clip-to-world transform is marked usable until it is set.
        /// </summary>
        Transform _clipToWorldPrev = Transform.Identity;
        Transform _clipToWorldCurr = Transform.Identity;
        bool      _clipToWorldPrevValid;

        GLSLViewModel.StreamMeshData _hudStream;
        float[] _hudPos, _hudNrm, _hudCol;

        /// <summary>
        /// Adds the behaviour toggles, the spatial search pair, Freeze Border and the Shader Mode
        /// submenu. Each item's Checked state is read from the current flags when the item is
        /// built.
        /// </summary>
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalComponentMenuItems(menu);

            // This handler and the next three only flip a shared flag. Unlike the diagnostics
            // items, they do not call ExpireSolution.
            ToolStripMenuItem isMouseForce = new ToolStripMenuItem("Mouse Momentum");
            isMouseForce.Checked = mouseForce;
            isMouseForce.Click += (s, e) => mouseForce = !mouseForce;
            menu.Items.Add(isMouseForce);

            ToolStripMenuItem isPolish = new ToolStripMenuItem("Polish Behaviour");
            isPolish.Checked = polish;
            isPolish.Click += (s, e) => polish = !polish;
            menu.Items.Add(isPolish);

            ToolStripMenuItem isFolding = new ToolStripMenuItem("Folding Behaviour");
            isFolding.Checked = foldingBehaviour;
            isFolding.Click += (s, e) => foldingBehaviour = !foldingBehaviour;
            menu.Items.Add(isFolding);
            
            ToolStripMenuItem isEulerianBehaviour = new ToolStripMenuItem("Spatial Search"); //eulerianBehaviour
            
            var miSpatialHash = new ToolStripMenuItem("Spatial Hash");
            var miSparseEulerian = new ToolStripMenuItem("Sparse Eulerian");
            
            // Keeps Spatial Hash and Sparse Eulerian as a radio pair driven by the single
            // eulerianBehaviour flag. Wire boxes are left on only while Sparse Eulerian is chosen.
            // Picking Spatial Hash with wire boxes on clears them and sets eulerianWireDirty so
            // the wire buffers are rebuilt.
            Action RefreshSpatialSearchChecks = () =>
            {
                miSpatialHash.Checked = !eulerianBehaviour;
                miSparseEulerian.Checked = eulerianBehaviour;

                if (!eulerianBehaviour && eulerianWireBoxes)
                {
                    eulerianWireBoxes = false;
                    eulerianWireDirty = true;
                }
            };
            
            miSpatialHash.Click += (s, e) =>
            {
                eulerianBehaviour = false;
                RefreshSpatialSearchChecks();
            };
            
            miSparseEulerian.Click += (s, e) =>
            {
                eulerianBehaviour = true;                
                RefreshSpatialSearchChecks();
            };
            
            isEulerianBehaviour.DropDownItems.Add(miSpatialHash);
            isEulerianBehaviour.DropDownItems.Add(miSparseEulerian);
            
            menu.Items.Add(isEulerianBehaviour);

            // Called once after the items are built, so their checks match the current flag and
            // the wire-box rule is applied before any click.
            RefreshSpatialSearchChecks();
            
            ToolStripMenuItem isFreezeBorder = new ToolStripMenuItem("Freeze Border");
            isFreezeBorder.Checked = activeEdge;
            isFreezeBorder.Click += (s, e) => activeEdge = !activeEdge;
            menu.Items.Add(isFreezeBorder);

            menu.Items.Add(new ToolStripSeparator());

            ToolStripMenuItem shaderModeMenu = new ToolStripMenuItem("Shader Mode");

            ToolStripMenuItem curvature = new ToolStripMenuItem("Curvature")
            {
                Checked = cAnalysis
            };
            // Curvature, Draft Angle and Painterly Striations act as exclusive modes, with
            // noAnalysis as the fallback. For example, with curvature on and draft off, a click
            // sets cAnalysis false, and since neither analysis is on, noAnalysis becomes true.
            // Turning curvature off does not bring back striations.
            curvature.Click += (s, e) =>
            {
                updateAnalysis = true;
                cAnalysis = !cAnalysis;

                if (cAnalysis)
                    stylizedStriations = false;

                // Curvature and draft angle are never both left on after a click here. The draft
                // handler applies the same rule in reverse.
                if (cAnalysis && dAnalysis)
                    dAnalysis = false;

                if (cAnalysis && noAnalysis)
                    noAnalysis = false;

                if (!dAnalysis && !cAnalysis)
                    noAnalysis = true;

                // Every shader-mode change marks the wire buffers dirty, so line colours are
                // rebuilt for the new mode.
                eulerianWireDirty = true;
            };

            ToolStripMenuItem draft = new ToolStripMenuItem("Draft Angle")
            {
                Checked = dAnalysis
            };
            draft.Click += (s, e) =>
            {
                updateAnalysis = true;
                dAnalysis = !dAnalysis;

                if (dAnalysis)
                    stylizedStriations = false;

                if (dAnalysis && cAnalysis)
                    cAnalysis = false;

                if (dAnalysis && noAnalysis)
                    noAnalysis = false;

                if (!dAnalysis && !cAnalysis)
                    noAnalysis = true;

                eulerianWireDirty = true;
            };

            ToolStripMenuItem painterly = new ToolStripMenuItem("Painterly Striations")
            {
                Checked = stylizedStriations
            };
            // Turning striations on clears both analyses and the fallback. Turning it off sets
            // noAnalysis only: both analyses were already cleared, or switching to either analysis
            // turned striations off.
            painterly.Click += (s, e) =>
            {
                updateAnalysis = true;
                stylizedStriations = !stylizedStriations;

                if (stylizedStriations)
                {
                    cAnalysis = false;
                    dAnalysis = false;
                    noAnalysis = false;
                }
                else
                {
                    noAnalysis = true;
                }

                eulerianWireDirty = true;
            };

            // The three wire-box states are encoded by two flags: off, active bricks only, or
            // active plus solve bricks. Choosing Off leaves eulerianWireIncludeSolve unchanged, so
            // the next choice sets it again.
            ToolStripMenuItem wireBoxes = new ToolStripMenuItem("Eulerian");

            ToolStripMenuItem off = new ToolStripMenuItem("Wireboxes Off")
            {
                Checked = !eulerianWireBoxes
            };
            off.Click += (s, e) =>
            {
                eulerianWireBoxes = false;
                eulerianWireDirty = true;
            };

            ToolStripMenuItem activeOnly = new ToolStripMenuItem("Wire Boxes: Active Bricks")
            {
                Checked = eulerianWireBoxes && !eulerianWireIncludeSolve
            };
            activeOnly.Click += (s, e) =>
            {
                eulerianWireBoxes = true;
                eulerianWireIncludeSolve = false;
                eulerianWireDirty = true;
            };

            ToolStripMenuItem activePlusSolve = new ToolStripMenuItem("Wire Boxes: Active + Solve Bricks")
            {
                Checked = eulerianWireBoxes && eulerianWireIncludeSolve
            };
            activePlusSolve.Click += (s, e) =>
            {
                eulerianWireBoxes = true;
                eulerianWireIncludeSolve = true;
                eulerianWireDirty = true;
            };

            wireBoxes.DropDownItems.Add(off);
            wireBoxes.DropDownItems.Add(activeOnly);
            wireBoxes.DropDownItems.Add(activePlusSolve);

            shaderModeMenu.DropDownItems.Add(curvature);
            shaderModeMenu.DropDownItems.Add(draft);
            shaderModeMenu.DropDownItems.Add(painterly);

            shaderModeMenu.DropDownItems.Add(new ToolStripSeparator());
            shaderModeMenu.DropDownItems.Add(wireBoxes);

            menu.Items.Add(shaderModeMenu);

        }

        /// <summary>
        /// Registration order fixes each input's index: Run 0, Reset 1, Mesh 2, Mouse Radius 3,
        /// Edge Length 4, Sculpting Strength 5, Folding Force 6, Mouse Momentum 7, Border Range 8,
        /// Min Angle 9, Max Angle 10, Draft Plane 11. Mesh is the only input with no default value.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Run", "Run", "Toggle true to run the script", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Reset", "Reset", "Toggle true to reset persistant data", GH_ParamAccess.item, false);
            pManager.AddMeshParameter("Mesh", "Mesh", "triangulated mesh", GH_ParamAccess.item);
            pManager.AddNumberParameter("Mouse Radius", "Mouse Radius", "set radius of mouse", GH_ParamAccess.item, 10.0);
            pManager.AddNumberParameter("Edge Length", "Edge Length", "set target length of mesh edges", GH_ParamAccess.item, 100.0);
            pManager.AddNumberParameter("Sculpting Strength", "Sculpting Strength", "Force multiplier for sculpting. This impacts smoothing and painting deformation.", GH_ParamAccess.item, 1.0); //smoothing & painting strength
            pManager.AddNumberParameter("Folding Force", "Folding Force", "Distance per iteration", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Mouse Momentum", "Distance per iteration", "Distance per iteration", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Border Range", "Border Range", "Border Range", GH_ParamAccess.item, 1.0);
            pManager.AddNumberParameter("Min Angle", "Min Angle", "Minimum absolute angle of draft angle analysis", GH_ParamAccess.item, 0.0);
            pManager.AddNumberParameter("Max Angle", "Max Angle", "Maximum absolute angle of draft angle analysis", GH_ParamAccess.item, 45.0);
            pManager.AddPlaneParameter("Draft Plane", "Draft Plane", "Draft Angle Plane", GH_ParamAccess.item, Plane.WorldXY);
        }

        /// <summary>
        /// Output 0 is the mesh and output 1 is the list of mouse path curves, in registration
        /// order.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddMeshParameter("Mesh", "M", "Mesh growth", GH_ParamAccess.item); //mesh output

            //outputs for other information: for debugging, gizmo visualization
            pManager.AddCurveParameter("Mouse Paths", "Mouse Paths", "Recorded Mouse Paths", GH_ParamAccess.list);
        }

        /// <summary>
        /// The &gt;= tests rely on the enum order Off, Basic, Detailed, Extended. Detailed turns on
        /// timings, and Extended turns on both timings and verbose text.
        /// </summary>
        private static bool DiagnosticsTimingsEnabled => s_diagnosticsMode >= DiagnosticsMode.Detailed;
        private static bool DiagnosticsVerboseEnabled => s_diagnosticsMode >= DiagnosticsMode.Extended;

        /// <summary>
        /// Converts the poll interval from milliseconds to Stopwatch ticks. For example, with a 10
        /// MHz Stopwatch frequency, 100 ms gives 10,000,000 × 0.1 = 1,000,000 ticks.
        /// </summary>
        private long DiagnosticsPollTicks
            => (long)(Stopwatch.Frequency * (_diagnosticsPollMs / 1000.0));

        /// <summary>
        /// Acts as a rate gate. It returns false when diagnostics are off or the last allowed post
        /// was less than one interval ago. Otherwise it stores the current timestamp and returns
        /// true, so the next interval is measured from this post.
        /// </summary>
        private bool ShouldPostDiagnosticsNow()
        {
            if (_diagnosticsMode == DiagnosticsMode.Off)
                return false;

            long now = Stopwatch.GetTimestamp();
            long ticksPerPoll = DiagnosticsPollTicks;

            if (ticksPerPoll <= 0)
                return true;

            // _lastDiagnosticsPostTick starts at 0, and the setters put it back to 0. A fresh
            // timestamp is far past 0, so the first call after a reset passes.
            if (now - _lastDiagnosticsPostTick < ticksPerPoll)
                return false;

            _lastDiagnosticsPostTick = now;
            return true;
        }

        /// <summary>
        /// force skips only the rate gate. An Off level still blocks the message, and so does an
        /// exact repeat. A forced post does not move the gate's timestamp, so it does not delay the
        /// next throttled post.
        /// </summary>
        private void PostDiagnosticsMessage(string message, bool force = false)
        {
            if (_diagnosticsMode == DiagnosticsMode.Off)
                return;

            if (!force && !ShouldPostDiagnosticsNow())
                return;

            if (string.Equals(_lastDiagnosticsMessage, message, StringComparison.Ordinal))
                return;

            _lastDiagnosticsMessage = message;
            Message = message;
        }

        /// <summary>
        /// Updates both the instance and the static copy, then clears the gate timestamp and the
        /// last message. That lets the next message post at once, even if its text is unchanged.
        /// ExpireSolution(true) then reruns the component so the new level takes effect.
        /// </summary>
        private void SetDiagnosticsMode(DiagnosticsMode mode)
        {
            _diagnosticsMode = mode;
            s_diagnosticsMode = mode;
            _lastDiagnosticsPostTick = 0;
            _lastDiagnosticsMessage = string.Empty;
            ExpireSolution(true);
        }

        /// <summary>
        /// Builds one checkable item per level. Its check is set from the level active when the
        /// menu is built.
        /// </summary>
        private void AppendDiagnosticsMenuItem(ToolStripMenuItem parent, string label, DiagnosticsMode mode)
        {
            var item = new ToolStripMenuItem(label, null, (s, e) =>
            {
                SetDiagnosticsMode(mode);
            })
            {
                Checked = _diagnosticsMode == mode
            };

            parent.DropDown.Items.Add(item);
        }

        /// <summary>
        /// Same pattern as SetDiagnosticsMode for the reset validation level, keeping the instance
        /// and static copies equal before the solution reruns.
        /// </summary>
        private void SetResetValidationMode(ResetValidationMode mode)
        {
            _resetValidationMode = mode;
            s_resetValidationMode = mode;
            ExpireSolution(true);
        }

        private void AppendResetValidationMenuItem(ToolStripMenuItem parent, string label, ResetValidationMode mode)
        {
            var item = new ToolStripMenuItem(label, null, (s, e) =>
            {
                SetResetValidationMode(mode);
            })
            {
                Checked = _resetValidationMode == mode
            };

            parent.DropDown.Items.Add(item);
        }

        /// <summary>
        /// Negative intervals are raised to 0. Clearing the timestamp and last message makes the
        /// new rate apply from the next message.
        /// </summary>
        private void AppendDiagnosticsPollItem(ToolStripMenuItem parent, string label, int pollMs)
        {
            var item = new ToolStripMenuItem(label, null, (s, e) =>
            {
                _diagnosticsPollMs = Math.Max(0, pollMs);
                _lastDiagnosticsPostTick = 0;
                _lastDiagnosticsMessage = string.Empty;
                ExpireSolution(true);
            })
            {
                Checked = _diagnosticsPollMs == pollMs
            };

            parent.DropDown.Items.Add(item);
        }

        /// <summary>
        /// Verbose text uses a three-step order under s_diagLock: reset the shared builder, append
        /// lines, then commit. Readers call DiagVerboseSnapshot and see only the last committed
        /// string, never a half-built buffer. Below Extended, reset and append do nothing.
        /// </summary>
        private static void DiagVerboseReset()
        {
            if (!DiagnosticsVerboseEnabled) return;
            lock (s_diagLock) { s_diagSb.Clear(); }
        }

        /// <summary>Append plain text (caller must include trailing \n if needed).</summary>
        private static void DiagVerboseAppend(string line)
        {
            if (!DiagnosticsVerboseEnabled) return;
            lock (s_diagLock) { s_diagSb.Append(line); }
        }

        /// <summary>Publish the fully-built buffer to the snapshot string.</summary>
        private static void DiagVerboseCommitSnapshot()
        {
            // Below Extended the snapshot is emptied rather than kept, so old verbose text is not
            // shown after the level is lowered.
            if (!DiagnosticsVerboseEnabled)
            {
                s_diagSnapshot = string.Empty;
                return;
            }

            lock (s_diagLock) { s_diagSnapshot = s_diagSb.ToString(); }
        }

        /// <summary>Read the latest committed snapshot.</summary>
        private static string DiagVerboseSnapshot()
        {
            if (!DiagnosticsVerboseEnabled)
                return string.Empty;

            return s_diagSnapshot;
        }

        /// <summary>
        /// Rounds to two decimals, and the "0.##" format drops trailing zeros. For example, 3.104
        /// becomes "3.1" and 4.0 becomes "4".
        /// </summary>
        private static string FormatMs(double ms) => Math.Round(ms, 2).ToString("0.##");

        /// <summary>
        /// Starts a section with a blank line and the title in square brackets. A null builder or a
        /// blank title adds nothing.
        /// </summary>
        private static void AppendMessageSection(StringBuilder sb, string title)
        {
            if (sb == null || string.IsNullOrWhiteSpace(title))
                return;

            sb.Append("\n\n[").Append(title).Append("]");
        }

        /// <summary>
        /// Indents two spaces per level, with at least one level. For example, level 2 with label
        /// "fps" and value 60 appends a newline, four spaces and "-&gt; fps: 60". Level 0 is raised
        /// to 1.
        /// </summary>
        private static void AppendMessageLine(StringBuilder sb, string label, object value, int indentLevel = 1)
        {
            if (sb == null)
                return;

            if (indentLevel < 1)
                indentLevel = 1;

            sb.Append("\n")
            .Append(new string(' ', indentLevel * 2))
            .Append("-> ")
            .Append(label)
            .Append(": ")
            .Append(value);
        }

        /// <summary>
        /// Trims outer line breaks, splits on '\n', trims each line and drops empty ones. For
        /// example, "a\r\n\r\n b" at level 1 becomes two lines, "  a" and "  b". Trimming each line
        /// removes the '\r' left by Windows line endings. Unlike AppendMessageLine, negative levels
        /// become 0, not 1.
        /// </summary>
        private static void AppendMessageBlock(StringBuilder sb, string block, int indentLevel = 1)
        {
            if (sb == null || string.IsNullOrWhiteSpace(block))
                return;

            string indent = new string(' ', Math.Max(0, indentLevel) * 2);
            string[] lines = block.Trim('\r', '\n').Split(new[] { '\n' }, StringSplitOptions.None);

            foreach (string rawLine in lines)
            {
                string line = rawLine == null ? string.Empty : rawLine.Trim();
                if (string.IsNullOrEmpty(line))
                    continue;

                sb.Append("\n")
                .Append(indent)
                .Append(line);
            }
        }

        /// <summary>
        /// Gathers the active-collect and dense-preview hints from the compute object and an
        /// interop summary from the display manager. Either argument may be null. The result is
        /// empty when no hint has text.
        /// </summary>
        private static string BuildOverheadHintsDiagnostics(PainterlyExpansion.PainterlyGPU.PainterlyCompute pCompute, GpuDisplay.GpuDisplayManager gpuDisplayManager)
        {
            StringBuilder sb = new StringBuilder(512);
            bool hasSection = false;

            // The header is written only before the first non-blank line, which the captured
            // hasSection flag tracks. That way no empty header appears.
            void AppendLine(string line)
            {
                if (string.IsNullOrWhiteSpace(line))
                    return;

                if (!hasSection)
                {
                    sb.Append("\n\n| Overhead Hints |");
                    hasSection = true;
                }

                sb.Append("\n").Append(line);
            }

            if (pCompute != null)
            {
                string activeCollect = pCompute.BuildActiveCollectDiagnostics();
                if (!string.IsNullOrWhiteSpace(activeCollect))
                    AppendLine(activeCollect);

                string densePreview = pCompute.BuildDensePreviewDiagnostics();
                if (!string.IsNullOrWhiteSpace(densePreview))
                    AppendLine(densePreview);
            }

            if (gpuDisplayManager != null)
            {
                string interopSummary = gpuDisplayManager.BuildInteropSummary(true);
                if (!string.IsNullOrWhiteSpace(interopSummary))
                    AppendLine(interopSummary.Replace("\n", " | "));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Adds three submenus after a separator: diagnostics level, report rate and reset
        /// validation level. Each is built by the Append*Item helpers above.
        /// </summary>
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);

            Grasshopper.Kernel.GH_DocumentObject.Menu_AppendSeparator(menu);

            var diagnosticsMenu = new ToolStripMenuItem("Diagnostics: Info");

            AppendDiagnosticsMenuItem(diagnosticsMenu, "Off", DiagnosticsMode.Off);
            AppendDiagnosticsMenuItem(diagnosticsMenu, "Basic", DiagnosticsMode.Basic);
            AppendDiagnosticsMenuItem(diagnosticsMenu, "Detailed", DiagnosticsMode.Detailed);
            AppendDiagnosticsMenuItem(diagnosticsMenu, "Extended", DiagnosticsMode.Extended);

            menu.Items.Add(diagnosticsMenu);

            var diagnosticsPollMenu = new ToolStripMenuItem("Diagnostics: Report Rate");

            AppendDiagnosticsPollItem(diagnosticsPollMenu, "5 fps (200ms)", 200);
            AppendDiagnosticsPollItem(diagnosticsPollMenu, "10 fps (100ms)", 100);
            AppendDiagnosticsPollItem(diagnosticsPollMenu, "20 fps (50ms)", 50);
            AppendDiagnosticsPollItem(diagnosticsPollMenu, "60 fps (16ms)", 16);

            menu.Items.Add(diagnosticsPollMenu);

            var resetValidationMenu = new ToolStripMenuItem("Reset: Validation Mode");

            AppendResetValidationMenuItem(resetValidationMenu, "Production", ResetValidationMode.Production);
            AppendResetValidationMenuItem(resetValidationMenu, "Sampled Validation", ResetValidationMode.Sampled);
            AppendResetValidationMenuItem(resetValidationMenu, "Full Validation", ResetValidationMode.Full);

            menu.Items.Add(resetValidationMenu);
        }

        /// <summary>
        /// The three extra settings are written only when the base data was written successfully.
        /// Their key names must match the ones Read looks for.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            bool ok = base.Write(writer);
            if (ok)
            {
                writer.SetInt32("PainterlyBehaviors.DiagnosticsMode", (int)_diagnosticsMode);
                writer.SetInt32("PainterlyBehaviors.DiagnosticsPollMs", _diagnosticsPollMs);
                writer.SetInt32("PainterlyBehaviors.ResetValidationMode", (int)_resetValidationMode);
            }
            return ok;
        }

        /// <summary>
        /// Each setting keeps its current value when its key is missing. Found values are clamped:
        /// the diagnostics level to 0–3, the reset level to 0–2 and the poll interval to at least
        /// 0. The static reset level is synced in both branches, but the static diagnostics level
        /// only when its key is present.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            bool ok = base.Read(reader);
            if (ok)
            {
                int modeInt = (int)_diagnosticsMode;
                if (reader.TryGetInt32("PainterlyBehaviors.DiagnosticsMode", ref modeInt))
                {
                    _diagnosticsMode = (DiagnosticsMode)Math.Max(0, Math.Min(3, modeInt));
                    s_diagnosticsMode = _diagnosticsMode;
                }

                int pollMs = _diagnosticsPollMs;
                if (reader.TryGetInt32("PainterlyBehaviors.DiagnosticsPollMs", ref pollMs))
                {
                    _diagnosticsPollMs = Math.Max(0, pollMs);
                }

                int resetModeInt = (int)_resetValidationMode;
                if (reader.TryGetInt32("PainterlyBehaviors.ResetValidationMode", ref resetModeInt))
                {
                    _resetValidationMode = (ResetValidationMode)Math.Max(0, Math.Min(2, resetModeInt));
                    s_resetValidationMode = _resetValidationMode;
                }
                else
                {
                    s_resetValidationMode = _resetValidationMode;
                }

                // Applies the built-in shader code again after the base data is read, as the
                // constructor does.
                ApplyBuiltInShaderCode();
            }
            return ok;
        }

        protected override Bitmap Icon => Properties.Resources.Aurora_24px_Transparent;

        /// <summary>
        /// Must match the Guid attribute on the class. Grasshopper uses this id to find the
        /// component type when a saved document is opened.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("032a526e-d3a9-47a7-b1a3-5168aec02d41"); }
        }

        /// <summary>
        /// Passes the name, nickname, description, category "Aurora" and subcategory "Behaviors" to
        /// the base. It then sets up the GL model with depth testing and depth writing on before
        /// loading the built-in shader code.
        /// </summary>
        public PainterlyBehaviors()
            : base("PainterlyBehaviors", "PB","Paint a series of mesh based multi-agent behaviors", "Aurora", "Behaviors")
        {
            _model.DrawMode = 4; //BlitMode.Triangles
            _model.DepthTestingEnabled = true;
            _model.DepthWritingEnabled = true;
            ApplyBuiltInShaderCode();
        }

 
    }
}
