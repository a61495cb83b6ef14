/*
 * Runs one Grasshopper solve of a painterly mesh-sculpting component that draws through a GLSL
 * shader. Each solve reads inputs, pushes shader uniforms and preview streams, and then takes one
 * of three paths. On reset or the first solve it starts an asynchronous reset and returns. While
 * Run is on it gathers keyboard and mouse brush samples, steps the simulation once and schedules
 * the next solve. While Run is off it writes the current mesh to output. The reset helpers format
 * a fixed-width progress message, throttle it under a lock and post it to the component's Message
 * on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Drawing;
using System.Resources;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Input;
using Rhino.UI;
using Grasshopper;
using GH_IO;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using System.Runtime.CompilerServices;
using System.Runtime;
using System.Windows.Forms;
using Eto;
using Eto.Forms;

using ghgl;
using Aurora.GpuDisplay;

namespace Aurora
{
    public partial class PainterlyBehaviors : GLShaderComponentBase
    {
        #region Solve

        /// <summary>
        /// Grasshopper calls this once per solution. Run-on cycles re-enter it through the solution
        /// scheduled near the end, so each call should advance the simulation by one frame and then
        /// return.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
                // Times the whole solve. It is stopped just before the diagnostics message is
                // built, so "Solve Time" covers input reading, uniforms, sampling and the
                // simulation update.
                Stopwatch totalWatch = new Stopwatch();
                totalWatch.Start();

                #region Inputs
                // ----------------------------
                // ALWAYS fetch key inputs first
                // ----------------------------
                bool newRun  = false;      // current Run (input this cycle)

                // Runs before any input is read, so whatever it prepares from the full input count
                // is in place for the reads below.
                SolveInstanceHelper(DA, Params.Input.Count);
                bool prevReset = false;

                // 0 input RUN (BOOL)
                // 1 input reset
                // 2 input Mesh
                // 3 input Brush Area
                // 4 input Edge Length
                // 5 input Sculpting Force
                // 6 input Pressure Force
                // 7 input Paint Force
                // 8 input Border Range
                // 9 input Min Angle
                // 10 input Max. Angle
                // 11 input Plane

                          // ---- Defaults (so mouse/other modes don't reference unassigned values) ----
                        Mesh dMesh = new Mesh();
                        // These fields are reassigned on every solve, so a value an input does not
                        // supply falls back to these defaults instead of carrying over from an
                        // earlier cycle.
                        mRad = 15;
                        eFalloff = 5;
                        edgeLength = 20;
                        coolActive = true;
                        edgeMode = false;
                        curves = new List<Curve>();
                        sculptingForce = 1;
                        fDist = 1;
                        fForce = 1;
                        fFall = 1;
                        // Captures the mouse-force flag once so the paint-force input further down
                        // is read under the same setting for the whole solve.
                        bool newMY = mouseForce;
                        paintforce = 0;

                        // The mesh is required only on the first solve. Without one, an empty mesh
                        // is stored and the solve returns before any output is set. Later solves
                        // keep the mesh held in the field.
                        if (iteration == 0)
                        {
                            if (!DA.GetData(2, ref mesh)) {
                                mesh = new Mesh();
                            return;
                        }
                    }

                        // Each later read targets a field or local that already holds a default,
                        // so an input that supplies nothing leaves that default in place.
                        DA.GetData(0, ref newRun);

                        DA.GetData(1, ref reset);
                        DA.GetData(3, ref mRad);
                        DA.GetData(4, ref edgeLength);
                        DA.GetData(5, ref sculptingForce);
                        DA.GetData(6, ref pForce);
                        DA.GetData(8, ref borderRange);

                        // The plane and both angle limits are reset here before input 11 and
                        // inputs 9 and 10 are read, so unconnected inputs give World XY and a 0 to
                        // 45 degree draft range.
                        dPlane = Plane.WorldXY;
                    minAngle = 0;
                    maxAngle = 45;
                    double mAG = 0;
                    double mAD = 45;

                    // Inputs 9 and 10 are each read twice: once into the angle fields and once
                    // into the locals mAG and mAD. Both copies hold the same value, and the locals
                    // are the ones written into updateAnalysisCheck.
                    DA.GetData(9, ref minAngle);
                    DA.GetData(9, ref mAG);
                    DA.GetData(10, ref maxAngle);
                    DA.GetData(10, ref mAD);

                        DA.GetData(11, ref dPlane);

                    // Cancel any pending mesh warm-up on reset, on the first solve, or while Run is off.
                    if (reset || iteration == 0 || !newRun)
                    {
                        // Resets the warm-up bookkeeping and releases the cancellation source, so
                        // a later warm-up has to create a fresh one and cannot reuse one that was
                        // already cancelled.
                        _lastWarmIteration = 0;
                        _warmMeshCTS?.Cancel();
                        _warmMeshCTS?.Dispose();
                        _warmMeshCTS = null;
                        _isWarmingMesh = false;
                    }

                    // Seeds the angle record with {0, 35} and forces an analysis refresh on reset
                    // or the first solve.
                    if (reset || iteration == 0)
                    {
                        updateAnalysis = true;
                        updateAnalysisCheck = new double[2] { 0.0, 35.0 };
                    }
                    // Only an element whose angle differs is overwritten, so the comparison stays
                    // quiet until the user moves an angle. For example, after a reset the record
                    // is {0, 35}. With the default max of 45, element 1 becomes 45 and
                    // updateAnalysis is set. The next solve with the same inputs finds no
                    // difference.
                    if (updateAnalysisCheck[0] != minAngle ||
                        updateAnalysisCheck[1] != maxAngle)
                    {
                        updateAnalysis = true;
                        if ( updateAnalysisCheck[0] != minAngle)
                        {
                            updateAnalysisCheck[0] = mAG;
                        }
                        if ( updateAnalysisCheck[1] != maxAngle)
                        {
                            updateAnalysisCheck[1] = mAD;
                        }
                    }

                        // Mouse-only input
                        if (newMY)
                        {
                            // Paint force is read only when mouse force is on. Otherwise it stays
                            // at the 0 assigned above.
                            DA.GetData(7, ref paintforce);
                        }


                
            

            #endregion

            #region Core

            // -----------------------------------------------------------------
            // Update GLSL uniforms every frame
            // -----------------------------------------------------------------
            run = newRun;

            // Fixed simulation weights that are applied to painterlyMesh in the Run branch.
            // Collision weight and timestep multiplier must stay non-zero there.
            double collisionWeight   = 2;
            double timestepMultiplier = 3;
            // The falloff always follows the brush size, for example a brush area of 20 gives a
            // falloff of 10. Any value read for it earlier is replaced here.
            eFalloff = mRad / 2;
            double relaxationFactor = 15;

                // Uniforms are added to render pass 0 on every solve. Analysis flags, striation
                // settings and plane axes therefore reach the shader even on cycles that return
                // early through the reset branch below.
                var uaa = _model.GetUniformsAndAttributes(0);
                uaa.AddUniform("_draftEnabled",     new int[]   { dAnalysis ? 1 : 0 });
                uaa.AddUniform("_curvEnabled",      new int[]   { cAnalysis ? 1 : 0 });

                // Painterly striations – these go to the shader as uniforms.
                uaa.AddUniform("_auroraCycles",      new float[] { 0.75f });
                // These striation constants are fixed and are not exposed as component inputs.
                uaa.AddUniform("_auroraPhaseBlur",   new float[] { 0.09f });
                uaa.AddUniform("_auroraNormalBlend", new float[] { 0.1f });
                uaa.AddUniform("_auroraVibrance",    new float[] { 1.15f });

                // ---- Stylized Striations ----
                uaa.AddUniform("_stylizedEnabled", new int[] { stylizedStriations ? 1 : 0 });
                // Snap degenerate input plane axes to safe unit vectors so the
                // shader never receives invalid axes.
                {
                    // Unitize returns false for a zero-length vector, and that case falls back to
                    // the world Z and X axes.
                    Vector3d n = dPlane.Normal;
                    if (!n.Unitize()) n = Vector3d.ZAxis;
                    Vector3d x = dPlane.XAxis;
                    if (!x.Unitize()) x = Vector3d.XAxis;

                    // The plane normal drives the contour axis and the plane X axis drives the
                    // growth-visualization direction. Both are narrowed to float for the shader.
                    uaa.AddUniform("_contourAxis", new Point3f[] { new Point3f((float)n.X, (float)n.Y, (float)n.Z) });
                    uaa.AddUniform("_growthVisDir", new Point3f[] { new Point3f((float)x.X, (float)x.Y, (float)x.Z) });
                }

                // Align striation texture origin with the shared growth-visualization scale.
                uaa.AddUniform("_striCenter",   new Point3f[] { _striCenter });
                // Uses the shared striation center and position scale, so the striation pattern
                // lines up with the growth visualization.
                uaa.AddUniform("_striPosScale", new float[]   { _striPosScale });

                // Draft uniforms are sent only while draft analysis is on. The pull direction is
                // the plane normal, so tilting input 11 changes which faces fall inside the
                // minAngle to maxAngle band.
                if (dAnalysis)
                {
                    // Upload the plane normal as the draft pull direction.
                    Vector3d pullDir = dPlane.Normal;
                    pullDir.Unitize();

                    uaa.AddUniform("_draftPullDir",  new Point3f[] { new Point3f((float)pullDir.X, (float)pullDir.Y, (float)pullDir.Z) });
                    uaa.AddUniform("_draftMinAngle", new float[]   { (float)minAngle });
                    uaa.AddUniform("_draftMaxAngle", new float[]   { (float)maxAngle });
                }

                // ---- Brush uniforms (sent every solve cycle) ----
                UpdateBrushUniforms();

            // ----------------------------
            // LOGIC TREE:
            // ----------------------------

            // iteration == 0 → build data + start async reset
            if (reset || iteration == 0)
            {
                    // Brush area and mesh are read again here for the reset so that a mesh
                    // connected after the first solve is picked up.
                    DA.GetData(3, ref mRad);
                    DA.GetData(2, ref mesh);
                    // --- Reset phasing ---
                    CheckAndStartReset(reset, mesh, dMesh, mRad, fCurves);
                    // After the reset is queued the component is put into its running state:
                    // iteration is set to 1 so this branch is skipped next time, and asyncTest
                    // enables the asynchronous sampling path. The early return means no output is
                    // set on this cycle.
                    reset = false;
                    iteration = 1;
                    meshUpdated = false;
                    newRun = false;
                    asyncTest = true;
                    return;
            }

            // ---- Safety: ensure _stream exists before any NonZeroStream render while Run is OFF ----
            SyncDisplayStreamAliases();

            // The main mesh stream is attached only once it exists. Before the first publish the
            // shader gets the HUD and optional overlay streams only.
            if (_stream != null)
                uaa.AddStreamMesh(_stream);

            // Always keep the HUD page alive while the component is on the canvas.
            // Otherwise the shader keeps sampling a text page that was last populated by an earlier HUD mode.
            EnsureHudStream();
            // The HUD stream is attached unconditionally after EnsureHudStream, so it must be
            // non-null by this point.
            uaa.AddStreamMesh(_hudStream);

            // Wire and Polish are separate optional preview streams. The reusable GPU-display layer owns
            // cached reusable buffers and publishes the two optional streams separately. The shader-facing
            // attribute names remain unchanged.
            _gpuDisplayManager.AddStreamsTo(uaa, false, eulerianWireBoxes && _eulerianWireStream != null, gpuSharpEdgeStream && _sharpEdgeStream != null);

            // Immediate-mode geometry toggles:
            // if a feature is turned off, remove its stream on this same solve cycle.
            // This makes the preview resettle immediately instead of waiting for another
            // dirty flag, worker notification, or mouse/viewport event.
            // OFF must clear the feature's uploaded preview and the queued static mirror.
            if (!run || !eulerianWireBoxes)
            {
                // The overlay is torn down only if something is still shown or uploaded, so
                // repeated Run-off solves do not rebuild an empty stream each cycle.
                if (_eulerianWireStream != null || eulerianWireVisible)
                {
                    SetEulerianWireOverlayVisible(false, markDirty: true);
                    UpdateEulerianWireStreamFromStatic();
                    eulerianWireDirty = false;
                }
            }

            // Polished crease strokes: clear only this overlay while Polish is OFF,
            // never the whole main mesh stream.
            if (!run || !polish || !gpuSharpEdgeStream)
            {
                if (_sharpEdgeStream != null || sharpEdgeVisible)
                {
                    SetSharpEdgeOverlayVisible(false, markDirty: true);
                    UpdateSharpEdgeStreamFromStatic();
                    sharpEdgeDirty = false;
                }
            }

            // Called again after the stream and overlay changes so the brush uniforms match the
            // state left by those steps.
            UpdateBrushUniforms();

                #endregion
            // Any exception in the simulation or output path ends up in the catch below, which
            // expires the solution and forces a recompute instead of leaving the component in an
            // error state.
            try
            {
                // The simulation and Run-off output run only after the asynchronous reset has
                // finished and no reset job is active. Otherwise the else branch at the end only
                // writes the mesh out.
                if (resetComplete && !runReset)
                {
                        if (!reset) // Always run logic
                        {
                            if (newRun) // Run Toggle
                            {
                                // Iteration counts simulation frames in total. frameCount restarts
                                // from 0 whenever a new mesh is released, and recorded sample
                                // frames are measured against it.
                                iteration++;
                                frameCount++;

                            // prevReset is a local set to false and not changed before this line,
                            // so enableAtt is always set to false here.
                            painterlyMesh.enableAtt = prevReset;
                            painterlyMesh.Grow = newRun;
                            painterlyMesh.MaxVertexCount = maxVertexCount;
                            painterlyMesh.UseRTree   = true;
                            painterlyMesh.BendingResistanceWeight = relaxationFactor;

                            // These cannot be 0
                            painterlyMesh.CollisionWeight = collisionWeight;
                            painterlyMesh.EdgeLengthWeight = timestepMultiplier;
                            painterlyMesh.CollisionDistance = edgeLength; 

                            coolActive = true;
                            // Mouse
                            activeMouse = false;

                            // CheckKeys returns whether any watched key is held, and also outputs
                            // how many keys are held and their updated pressed states for
                            // ProcessKeys to turn into a combo code.
                            keydown = KeyboardControls.CheckKeys(vk_keys, vk_bools, keydown, out keyCount, out vk_bools);

                            // Bracket shortcuts for Brush Area (input 3) and Edge Length (input 4).
                            if (_shortcuts == null)
                                _shortcuts = new Aurora.Utilities.AuroraShortcutController(this, 3, 4) { UseBracketShortcuts = true };

                            // The shortcut controller is created lazily and bound to inputs 3 and
                            // 4. It is fed the current values on every frame so bracket keys
                            // adjust from what the inputs hold now, and it is active only while
                            // Run is on.
                            _shortcuts.SyncFromSolveInstance(mRad, edgeLength);
                            _shortcuts.SetEnabled(newRun);
                            
                            // New mesh check and release
                            if (meshUpdated && !keydown && asyncTest)
                            {
                                // A newly built mesh is released only between strokes, when no key
                                // is held. The flag is cleared only once tempMesh exists, so the
                                // check runs again until it does.
                                frameCount = 0;
                                if (tempMesh != null)
                                {
                                    meshUpdated = false;
                                }
                            }

                                // One stopwatch times mouse sampling. mTime and uTime stay 0 on
                                // frames where their sections do not run, and the diagnostics
                                // report them as they are.
                                Stopwatch mouseForceWatch = new Stopwatch();
                                int    mTime = 0;
                                int    uTime = 0;

                                // 일반 모드
                                if (keydown && !asyncTest)
                                {
                                    // Synchronous path. Mouse picking here needs meshUpdated, and
                                    // a sample is queued only when the pick hit the mesh.
                                    keycount++;

                                    mouseForceWatch.Start();

                                    if (meshUpdated)
                                    {
                                        // mousePosition populates mouseSample and sets activeMouse;
                                        // it returns the brush camera direction.
                                        Vector3d camDir = mousePosition(newRun, tempMesh);
                                        // A camera direction is recorded on every pick, hit or
                                        // miss, so camDirections can hold more entries than
                                        // mSampleToProcess.
                                        camDirections.Add(camDir);
                                        _latestBrushCamDir = camDir;
                                    }

                                    mouseForceWatch.Stop();
                                    mTime = (int)mouseForceWatch.ElapsedMilliseconds;

                                    // Only buffer pushes on hit. mousePosition already
                                    // set activeMouse=true in that case.
                                    if (activeMouse)
                                    {
                                        // Sample, key combo and frame number are added together,
                                        // so on this path the three lists stay index-aligned for
                                        // each hit.
                                        mSampleToProcess.Add(mouseSample);
                                        keycode = KeyboardControls.ProcessKeys(vk_bools, keyCount); // Do Keys
                                        vk_Combos.Add(keycode);
                                        frameSpan.Add(frameCount);
                                    }
                                    else
                                    {
                                        // do not let stale sample from previous frame persist
                                        mouseSample = default(Point3d);
                                    }

                                    // Keep brush uniforms live during solve.
                                    UpdateBrushUniforms();
                                }

                                // Async
                                if (asyncTest)
                                {
                                    // Async path: pick the mouse hit and brush camera direction
                                    // for this frame while a key is held.
                                    if (keydown)
                                    {
                                        // Asynchronous path. Unlike the synchronous path, this
                                        // picks against tempMesh without checking meshUpdated, and
                                        // records no frame number.
                                        keycount++;

                                        mouseForceWatch.Start();

                                        Vector3d camDir = mousePosition(newRun, tempMesh);
                                        camDirections.Add(camDir);
                                        _latestBrushCamDir = camDir;

                                        mouseForceWatch.Stop();
                                        mTime = (int)mouseForceWatch.ElapsedMilliseconds;

                                        if (activeMouse)
                                        {
                                            mSampleToProcess.Add(mouseSample);
                                            keycode = KeyboardControls.ProcessKeys(vk_bools, keyCount);
                                            vk_Combos.Add(keycode);
                                        }

                                        // Keep brush uniforms live during solve.
                                        UpdateBrushUniforms();
                                    }

                                    // Snapshot inputs for Update() (read-only inside worker)
                                    var mSamples = new List<Point3d>();
                                    var vkCombos = new List<int>();
                                    var camDirs  = new List<Vector3d>();

                                    // The buffers are copied before they are cleared so that
                                    // Update works on a fixed snapshot, and events picked on the
                                    // next frame go into empty buffers.
                                    camDirs.AddRange(camDirections);
                                    vkCombos.AddRange(vk_Combos);
                                    mSamples.AddRange(mSampleToProcess);

                                    // Clear collected events
                                    mSampleToProcess.Clear();
                                    vk_Combos.Clear();
                                    camDirections.Clear();

                                    if (tempMesh != null)
                                    {
                                        mouseForceWatch.Start();
                                        mouseForceWatch.Stop();
                                        uTime = (int)mouseForceWatch.ElapsedMilliseconds;
                                    }

                                    var meshForStream = tempMesh;

                                    // A full preview publish is needed when one is forced, when no
                                    // stream exists, when the vertex count no longer matches the
                                    // mesh (for example after the mesh was remeshed from 5000 to
                                    // 5200 vertices), or when the analysis colours need
                                    // refreshing.
                                    bool streamShapeChanged =
                                        _forcePreviewStreamRefresh ||
                                        _stream == null ||
                                        _stream.VertexCount != meshForStream.Vertices.Count ||
                                        updateAnalysis;

                                    // The main-mesh interop upload is only trusted once steady-state interop is allowed.
                                    bool useMainMeshInteropUpload = _allowMainInteropSteadyState &&
                                                                    _gpuDisplayManager != null &&
                                                                    (_gpuDisplayManager.MainMeshInteropActive ||
                                                                     _gpuDisplayManager.MainMeshHasPublishedInteropFrame);

                                    // When the GPU solver runs and the main mesh stream matches the mesh,
                                    // prime the interop targets for this frame.
                                    bool runGpuSolveActiveForPriming = runGPU &&
                                                                       _gpuDisplayManager != null &&
                                                                       meshForStream != null &&
                                                                       _gpuDisplayManager.HasMainMeshStream &&
                                                                       _gpuDisplayManager.MainMeshVertexCount == meshForStream.Vertices.Count;
                                    // Priming runs only when the GPU solver is on and the GPU-side
                                    // main stream has exactly as many vertices as the mesh, so
                                    // interop targets are never bound to a buffer of the wrong
                                    // size.
                                    if (runGpuSolveActiveForPriming)
                                    {
                                        _gpuDisplayManager.PrimeMainMeshInteropTargets(meshForStream);
                                    }

                                    // Swap the main mesh to a fully uploaded buffer when one is ready.
                                    if (_gpuDisplayManager != null)
                                    {
                                        // Runs before the steady-state decision, so a buffer that
                                        // finished uploading is swapped in before this frame
                                        // decides whether to republish.
                                        _gpuDisplayManager.TrySwapMainMeshToReadyBuffer();
                                    }

                                    // Steady state needs all of these at once: steady state
                                    // allowed, GPU priming active, an interop upload in use, and
                                    // an unchanged stream shape. Then the GPU already holds the
                                    // current vertices and no CPU upload is done.
                                    bool mainMeshInteropSteadyState = _allowMainInteropSteadyState &&
                                                                      runGpuSolveActiveForPriming &&
                                                                      useMainMeshInteropUpload &&
                                                                      !streamShapeChanged;

                                    // Publish/rebuild only on seed, analysis-size/topology changes, final sync,
                                    // stale interop, or non-interop runtimes.
                                    bool needsPreviewStreamPublish = !mainMeshInteropSteadyState &&
                                            (streamShapeChanged ||
                                             pendingFinalDisplaySync ||
                                             !useMainMeshInteropUpload ||
                                             (updateVerts != null && updateVerts.Count > 0));
                                    // Exactly one of three actions runs: alias sync only in steady
                                    // state, a full publish when needed, or otherwise alias sync
                                    // as well. The force flag is cleared only after a publish
                                    // actually happened.
                                    if (mainMeshInteropSteadyState)
                                    {
                                        // Steady-state interop: only refresh the display stream aliases.
                                        SyncDisplayStreamAliases();
                                    }
                                    else if (needsPreviewStreamPublish)
                                    {
                                        // The shape flag is passed on so the publish can tell a
                                        // rebuild apart from a refresh of values only.
                                        PublishMainPreviewStream(meshForStream, streamShapeChanged);

                                        _forcePreviewStreamRefresh = false;
                                    }
                                    else
                                    {
                                        SyncDisplayStreamAliases();
                                    }

                                    // Handle geometry-preview toggles.
                                    if (eulerianWireBoxes && eulerianWireDirty)
                                    {
                                        // Toggles handled after the preview publish. A dirty
                                        // overlay is rebuilt only while its feature is on, and
                                        // turning the feature off clears it in the same frame.
                                        UpdateEulerianWireStreamFromStatic();
                                        eulerianWireDirty = false;
                                    }
                                    else if (!eulerianWireBoxes)
                                    {
                                        if (_eulerianWireStream != null || eulerianWireVisible)
                                        {
                                            SetEulerianWireOverlayVisible(false, markDirty: true);
                                            UpdateEulerianWireStreamFromStatic();
                                            eulerianWireDirty = false;
                                        }
                                    }

                                    // Unlike the wire overlay, the sharp-edge overlay is also
                                    // cleared when Polish is off, even if the GPU sharp-edge
                                    // stream stays on.
                                    if (gpuSharpEdgeStream && sharpEdgeDirty)
                                    {
                                        UpdateSharpEdgeStreamFromStatic();
                                        sharpEdgeDirty = false;
                                    }
                                    else if (!gpuSharpEdgeStream || !polish)
                                    {
                                        if (_sharpEdgeStream != null || sharpEdgeVisible)
                                        {
                                            SetSharpEdgeOverlayVisible(false, markDirty: true);
                                            UpdateSharpEdgeStreamFromStatic();
                                            sharpEdgeDirty = false;
                                        }
                                    }

                                    // Run one simulation update with this frame's samples.
                                    painterlyMesh.Update(mSamples, curves, vkCombos, camDirs, runGPU);

                                    // Update fills diagnosticTitles and timing. They are copied to
                                    // the component fields so later code can show them between
                                    // solves.
                                    string dev = string.Empty;
                                    _diagnostics = painterlyMesh.diagnosticTitles;
                                    _timing       = painterlyMesh.timing;

                                    if (_diagnosticsMode >= DiagnosticsMode.Basic &&
                                        painterlyMesh.diagnosticTitles != null &&
                                        painterlyMesh.timing != null)
                                    {
                                        // Titles and timings are paired by index up to the shorter
                                        // list, so a length mismatch drops the extra entries
                                        // instead of throwing. Each line reads like "  ->
                                        // <title><value>ms".
                                        int dn = Math.Min(painterlyMesh.diagnosticTitles.Count, painterlyMesh.timing.Count);
                                        var dvb = new StringBuilder(dn * 24);
                                        for (int i = 0; i < dn; i++)
                                            dvb.Append("\n  -> ").Append(painterlyMesh.diagnosticTitles[i]).Append(painterlyMesh.timing[i]).Append("ms");
                                        dev = dvb.ToString();
                                    }

                                    // GPU diagnostics are cleared on CPU runs so text from an
                                    // earlier GPU run does not stay in the message.
                                    if (!runGPU)
                                    {
                                        painterlyMesh.gpuDiagnostics = "";
                                    }

                                    // Stopped here so the reported solve time leaves out the
                                    // message building below and the output and scheduling steps
                                    // that follow.
                                    totalWatch.Stop();

                                    // Diagnostics message; heavier sections are only added at higher diagnostics levels.
                                    if (_diagnosticsMode != DiagnosticsMode.Off)
                                    {
                                        var dsb = new StringBuilder(4096);
                                        dsb.Append("Expansion Processing");

                                        AppendMessageSection(dsb, "Global");
                                        AppendMessageLine(dsb, "Iteration", iteration);
                                        AppendMessageLine(dsb, "Solve Time", totalWatch.ElapsedMilliseconds.ToString() + "ms");
                                        // The three summary timings are read by fixed index, so
                                        // the timing list needs at least ten entries. Shorter
                                        // lists skip these lines.
                                        if (painterlyMesh.timing != null && painterlyMesh.timing.Count > 9)
                                        {
                                            AppendMessageLine(dsb, "Update Total", painterlyMesh.timing[9].ToString() + "ms");
                                            AppendMessageLine(dsb, "Covered Stage Time", painterlyMesh.timing[7].ToString() + "ms");
                                            AppendMessageLine(dsb, "Untracked / Overhead", painterlyMesh.timing[8].ToString() + "ms");
                                        }
                                        AppendMessageLine(dsb, "Keydown", keydown);
                                        AppendMessageLine(dsb, "Key Code", keycode);
                                        AppendMessageLine(dsb, "Keyboard Count", keycount);

                                        if (_diagnosticsMode >= DiagnosticsMode.Basic)
                                        {
                                            // _ResetTimer carries the reset summary that
                                            // SetFinalResetStatus appends, so each diagnostic
                                            // message repeats the last reset's total time.
                                            if (!string.IsNullOrEmpty(_ResetTimer))
                                                dsb.Append(_ResetTimer);

                                            if (!string.IsNullOrEmpty(painterlyMesh.gpuDiagnostics))
                                                AppendMessageBlock(dsb, painterlyMesh.gpuDiagnostics, 0);

                                            AppendMessageSection(dsb, "Stage Breakdown");
                                            AppendMessageLine(dsb, "Mesh Update", uTime.ToString() + "ms");
                                            AppendMessageLine(dsb, "Mouse Sample", mTime.ToString() + "ms");
                                            if (!string.IsNullOrEmpty(dev))
                                                AppendMessageBlock(dsb, dev, 0);

                                            if (!string.IsNullOrEmpty(eM))
                                            {
                                                AppendMessageSection(dsb, "Errors");
                                                AppendMessageBlock(dsb, eM, 1);
                                            }

                                            if (_diagnosticsMode >= DiagnosticsMode.Extended)
                                            {
                                                string verboseDiagnostics = DiagVerboseSnapshot();
                                                if (!string.IsNullOrEmpty(verboseDiagnostics))
                                                    AppendMessageBlock(dsb, verboseDiagnostics, 0);

                                                // Extended mode adds a verbose snapshot and a
                                                // detailed GPU interop summary. A blank summary adds
                                                // no section.
                                                string interopSummary = _gpuDisplayManager.BuildInteropSummary(detailed: true);
                                                if (!string.IsNullOrWhiteSpace(interopSummary))
                                                {
                                                    AppendMessageSection(dsb, "GPU Interop");
                                                    AppendMessageBlock(dsb, interopSummary, 1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Below Basic mode still show error lines so GPU issues surface.
                                            if (!string.IsNullOrEmpty(eM))
                                            {
                                                AppendMessageSection(dsb, "Errors");
                                                AppendMessageBlock(dsb, eM, 1);
                                            }
                                        }

                                        // Posted without force, so PostDiagnosticsMessage decides
                                        // whether an unchanged or too-frequent message is actually
                                        // shown.
                                        PostDiagnosticsMessage(dsb.ToString(), force: false);
                                    }
                                } // asyncTest
                            }
                        }

            #region data output

                // ----------------------------------------
                // GH OUTPUT: flush tempMesh → mesh when Run is off
                // ----------------------------------------
                if (!newRun)
                {
                    // The previous Run state is read and cleared together, so the shadow refresh
                    // from the runtime below happens only on the first Run-off solve after
                    // solving.
                    bool wasSolving = _lastSolveRunState;
                    _lastSolveRunState = false;

                    // Pause/solve-off handoff: return MESH to the Rhino source from the runtime
                    // before the output is written.
                    if (wasSolving)
                    {
                        // Errors from both refreshes are swallowed so that output is still
                        // written, in the worst case with the last mesh that was synced.
                        try { RefreshCpuShadowMeshesFromRuntime(false, _runtimeMeshPossiblyModified); } catch { }
                    }

                    if (iteration > 0)
                    {
                        // Copying from the temp shadow is skipped before the first simulation
                        // frame, when there is nothing newer than the input mesh.
                        try { RefreshOutputMeshFromTempShadow(false); } catch { }
                    }

                    // Run-off is the only state in this branch that writes the mesh output. Run-on
                    // cycles return without setting it.
                    DA.SetData(0, mesh);
                    return;
                }

                if (newRun && !reset)
                {

                    // Force a fresh GPU preview publish the first time Solve-On is seen after reset/no-solve.
                    if (!_lastSolveRunState)
                    {
                        // On the first Run-on solve after a stop or reset, a full preview publish
                        // is forced and interop steady state is turned off, so the GPU stream is
                        // rebuilt from current data before the steady-state shortcut is trusted
                        // again.
                        _forcePreviewStreamRefresh = true;
                        _allowMainInteropSteadyState = false;
                    }

                    // Mark that we are actively solving this session.
                    // The Run-off path above will sync tempMesh → mesh once.
                    _lastSolveRunState = true;
                    _outputMeshDirty = true;

                    // Mark B-rep/topology-edit modes that may invalidate the Rhino wrapper.
                    if (iteration > 0 || keydown)
                    {
                        // Once a frame has run or a key was held, the runtime mesh may differ from
                        // the Rhino mesh. This flag is handed to the shadow refresh when Run is
                        // turned off.
                        _runtimeMeshPossiblyModified = true;
                    }

                    // Schedule the next solve while Run stays on.
                    GH_Document doc = OnPingDocument();
                    if (doc != null)
                    {
                        // Keeps Run looping: Grasshopper runs a new solution after 8 ms and calls
                        // this delegate first. Expiring without recompute inside it makes the
                        // component part of that scheduled solution. The delegate checks the live
                        // fields again, so turning Run off, a pending reset or an active reset job
                        // stops the loop.
                        doc.ScheduleSolution(8, delegate (GH_Document d)
                        {
                            // Run was turned off, a reset is pending, or runReset took over.
                            if (!run || reset || !resetComplete || runReset)
                                return;

                            ExpireSolution(false);
                        });
                    }

                    // Returns with the mesh output unset while running. A newer mesh reaches the
                    // output only through the Run-off path.
                    return;
                }
                
                #endregion
                }
                else
                {
                    // Reset is still in progress or a reset job is active. Clearing the run state
                    // stops the next Run-off solve from doing a runtime handoff for a session that
                    // never ran.
                    _lastSolveRunState = false;

                    if (iteration > 0)
                    {
                        try { RefreshOutputMeshFromTempShadow(false); } catch { }
                    }

                    // Outputs whatever mesh is current during the reset, so downstream components
                    // are not left without data.
                    DA.SetData(0, mesh);
                }
            }
            catch (Exception)
            {
                // Expiring with recompute schedules a fresh solve, so one failing frame does not
                // stop the simulation.
                ExpireSolution(true);
            }
        }
        #endregion
        #region Reset Status Helpers

        /// <summary>
        /// Fits a value into exactly width characters for the fixed-column status text.
        /// </summary>
        private static string FormatResetStatusField(string value, int width)
        {
            // Null becomes empty, and line breaks become spaces so one field cannot break the
            // four-line layout.
            string safe = (value ?? string.Empty).Replace('\r', ' ').Replace('\n', ' ');
            if (safe.Length > width)
            {
                // Values that are too long are cut so they end in "…". For example, a 50-character
                // label at width 42 keeps 41 characters plus the ellipsis. With width 1 or 0 the
                // value is cut plainly, since there is no room for the mark.
                if (width <= 1)
                    return safe.Substring(0, width);
                return safe.Substring(0, width - 1) + "…";
            }
            return safe.PadRight(width, ' ');
        }

        /// <summary>
        /// Builds the four-line reset status: percent and elapsed time, then stage, data and state
        /// fields each padded to 42 characters.
        /// </summary>
        private static string BuildResetStatusMessage(double progressPercent, long elapsedMilliseconds, string label, string detailA = null, string detailB = null)
        {
            const int statusWidth = 42;
            // Progress is clamped to 0 through 100 before formatting. For example, 42.5 prints as
            // "042.5" and 130 prints as "100.0".
            double pct = Math.Max(0.0, Math.Min(100.0, progressPercent));

            // Elapsed time is left-padded to 7 characters and the whole line is padded to 36, so
            // the numbers stay in the same columns from one update to the next.
            string line0 = (("Reset " + pct.ToString("000.0") + "%" + " | Elapsed " + elapsedMilliseconds.ToString().PadLeft(7) + " ms").PadRight(36));
            string line1 = "Stage : " + FormatResetStatusField(label, statusWidth);
            string line2 = "Data  : " + FormatResetStatusField(string.IsNullOrWhiteSpace(detailA) ? "Working" : detailA, statusWidth);
            string line3 = "State : " + FormatResetStatusField(string.IsNullOrWhiteSpace(detailB) ? "Processing" : detailB, statusWidth);
            return line0 + "\n" + line1 + "\n" + line2 + "\n" + line3;
        }

        /// <summary>
        /// Wall-clock milliseconds from DateTime ticks. Only the difference between two readings is
        /// used, to throttle status posts.
        /// </summary>
        private static long GetResetStatusClockMilliseconds()
        {
            return DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Shows reset progress from any thread while keeping UI updates limited. An update is
        /// dropped when the text is identical. It is also dropped when label and details are
        /// unchanged, less than 120 ms have passed and progress moved less than 0.2 points. force
        /// bypasses both checks.
        /// </summary>
        private void PostResetProgress(double progressPercent, string label, Stopwatch totalWatch, string detailA = null, string detailB = null, bool force = false)
        {
            double pct = Math.Max(0.0, Math.Min(100.0, progressPercent));
            long elapsedMs = totalWatch != null ? totalWatch.ElapsedMilliseconds : 0L;
            string msg = BuildResetStatusMessage(pct, elapsedMs, label, detailA, detailB);

            // shouldPost is only set once this call's message has been stored as the current
            // status, so nothing is posted for dropped updates.
            bool shouldPost = force;
            long nowPostTicks = GetResetStatusClockMilliseconds();
            lock (_resetLock)
            {
                // Empty and null labels or details count as equal because null is stored and
                // compared as empty.
                bool sameText = string.Equals(_resetStatus, msg, StringComparison.Ordinal);
                bool sameLabel = string.Equals(_lastResetStatusLabel, label ?? string.Empty, StringComparison.Ordinal);
                bool sameDetailA = string.Equals(_lastResetStatusDetailA, detailA ?? string.Empty, StringComparison.Ordinal);
                bool sameDetailB = string.Equals(_lastResetStatusDetailB, detailB ?? string.Empty, StringComparison.Ordinal);
                // Worked example with label and details unchanged: the last post was 40.0% at t=0.
                // A call with 40.1% at t=50 ms is dropped. A call with 40.5% at t=50, or 40.1% at
                // t=130, is posted.
                bool progressMovedEnough = Math.Abs(pct - _lastResetStatusProgress) >= 0.2;
                bool intervalElapsed = (nowPostTicks - _lastResetStatusPostTicks) >= 120L;

                // Elapsed time is part of the text, so identical text mostly happens for repeated
                // calls within the same millisecond.
                if (!force && sameText)
                    return;

                // These fields are read, compared and written under _resetLock, so reset worker
                // threads reporting at the same time see consistent throttle state.
                if (!force && sameLabel && sameDetailA && sameDetailB && !intervalElapsed && !progressMovedEnough)
                    return;

                _resetStatus = msg;
                _lastResetStatusPostTicks = nowPostTicks;
                _lastResetStatusProgress = pct;
                _lastResetStatusLabel = label ?? string.Empty;
                _lastResetStatusDetailA = detailA ?? string.Empty;
                _lastResetStatusDetailB = detailB ?? string.Empty;
                shouldPost = true;
            }

            if (!shouldPost)
                return;

            // The UI delegate reads _resetStatus when it runs, not when it is queued, so if posts
            // pile up it shows the newest stored status.
            try
            {
                RhinoApp.InvokeOnUiThread(new Action(delegate
                {
                    Message = _resetStatus;
                }));
            }
            catch
            {
                // If posting to the UI thread throws, Message is set directly on the calling
                // thread.
                Message = _resetStatus;
            }
        }

        /// <summary>
        /// Publishes the 100% "Ready" status with the reset's total time attached and records it as
        /// the last post. Non-forced progress calls then compare against this final state.
        /// </summary>
        private void SetFinalResetStatus(Stopwatch totalWatch)
        {
            long elapsedMs = totalWatch != null ? totalWatch.ElapsedMilliseconds : 0L;
            // The total is added to the existing _ResetTimer text, and that text is also shown in
            // the diagnostics message while running. No total is added without a stopwatch.
            if (totalWatch != null)
                _ResetTimer = (_ResetTimer ?? string.Empty) + "\n\n| Reset Total: " + elapsedMs.ToString() + "ms |";

            string finalMessage = BuildResetStatusMessage(100.0, elapsedMs, "Geometry processed", "Reset completed", "Ready")
                                   + (_ResetTimer ?? string.Empty);

            // Storing the final state updates the same throttle fields as PostResetProgress, so a
            // late identical progress call cannot replace the finished message.
            lock (_resetLock)
            {
                _resetStatus = finalMessage;
                _lastResetStatusPostTicks = GetResetStatusClockMilliseconds();
                _lastResetStatusProgress = 100.0;
                _lastResetStatusLabel = "Geometry processed";
                _lastResetStatusDetailA = "Reset completed";
                _lastResetStatusDetailB = "Ready";
            }

            // Unlike PostResetProgress, this captures finalMessage itself, so the UI shows exactly
            // this text even if _resetStatus changes before the delegate runs.
            try
            {
                RhinoApp.InvokeOnUiThread(new Action(delegate
                {
                    Message = finalMessage;
                }));
            }
            catch
            {
                Message = finalMessage;
            }
        }

        #endregion Reset Status Helpers

    }
}
