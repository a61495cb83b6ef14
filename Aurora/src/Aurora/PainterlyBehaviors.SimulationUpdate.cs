/*
 * Runs one simulation frame on a background task. A few settings are copied on the calling thread.
 * The task then collects the active vertices and, when the GPU path applies, computes collision,
 * bending and sample forces on the device. After MoveVertices it writes the moved vertex positions
 * and normals either into the host mesh or into the interop proxy. It can then run a
 * developability polish pass with a sharp-edge preview, publish the interop frame and fill the
 * shared timing and diagnostics state. Fields such as updateVerts, retainedDisplayVerts and
 * pendingFinalDisplaySync carry display work from one frame into the next. The keyed cache classes
 * at the end group reusable build artifacts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

using Grasshopper;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;

using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Input;

using ghgl;

using PainterlyExpansion;
using PainterlyExpansion.PainterlyTypes;

using ILGPU;
using ILGPU.Runtime;
using ILGPU.Algorithms;
using System.Collections.Immutable;

using System.Drawing;
using System.Drawing.Imaging;
using Vector3 = PainterlyExpansion.PainterlyTypes.Vector3;
using System.Linq;

namespace Aurora 
{
    public partial class PainterlyBehaviors
    {
        public partial class AuroraSimulation
        {
            /// <summary>
            /// Holds the task started by the latest Update call. Each call overwrites it, so only
            /// the most recent frame can be awaited through this field.
            /// </summary>
            public Task frameTask;

            /// <summary>
            /// Returns as soon as the frame task is scheduled. samples and camDir are read in
            /// parallel by index in the GPU path, so camDir needs at least samples.Count entries.
            /// Key codes 2, 3 or 4 in keys force a topology-driven mesh refresh even while
            /// painting.
            /// </summary>
            public void Update(List<Point3d> samples, List<Curve> c, List<int> keys, List<Vector3d> camDir, bool enableGPU)
            {
                // Cleared on the caller's thread before the task starts. Any failure caught inside
                // the task sets it again, and catches fill eM with the message.
                error = false;

                // These settings are copied into locals before Task.Run, so the lambda, and
                // MoveVertices in particular, sees the values current at the call rather than
                // later field changes.
                double moveForce = pForce;
                bool paint = false;

                paint = paintOnly;

                double borderDist = borderRange;
                // Stays false while the frame task runs and is set true as the task's very last
                // step, even after a caught failure.
                asyncTest = false;
                bool kDown = keydown;

                // Every stage below runs off the calling thread. Exceptions are caught inside, so
                // the task itself completes normally and the diagnostics tail always runs.
                frameTask = Task.Run(() =>
                {
                    // compTime times individual stages into the timing slots, and time measures
                    // the whole frame for FinalizeFrameDiagnostics.
                    DiagStopwatch compTime = new DiagStopwatch(DiagnosticsTimingsEnabled);
                    DiagStopwatch time = new DiagStopwatch(DiagnosticsTimingsEnabled);

                    //start timer
                    time.Start();

                    // Verbose text is reset at the start of each frame and committed as a snapshot
                    // at the end.
                    DiagVerboseReset();

                    // Declared outside the try so that the interop publish after both catch blocks
                    // can still read it when a stage threw.
                    bool runGPU = false;

                    try
                    {
                        // With no samples the key is treated as released for this frame. That
                        // disables runGPU and the key-driven host upload further down.
                        if (samples.Count == 0)
                        {
                            kDown = false;
                        }

                        // Per-frame diagnostics start clean before any timing slot is written.
                        ResetFrameDiagnostics();

                        CurrentIteration++;

                        rTreeTest = true;
                        compTime.Start();

                        // Slot 0 of timing matches the first entry of DefaultDiagnosticTitles
                        // ("Split Faces"). Each timing index used below lines up with that array
                        // by position.
                        EnsureLegacyActiveHalfEdges();

                        compTime.Stop();
                        timing[0] = (int)compTime.ElapsedMilliseconds;
                        compTime.Restart();

                        //benders paintstroke values
                        //enlarge memory if needed
                        if (!paint && foldingBehaviour)
                        {
                            // The folding path needs collision distance and weight packed as
                            // floats: index 0 is the distance, index 1 the weight.
                            colDist[0] = (float)this.CollisionDistance;
                            colDist[1] = (float)this.CollisionWeight;
                            // paintVecs only grows, padded with default (zero) vectors up to the
                            // runtime vertex count. For example, 1000 vertices and 800 entries
                            // appends 200 zero vectors. It never shrinks here.
                            if (RuntimeVertexCount > paintVecs.Count)
                            {
                                Vector3d[] v = new Vector3d[RuntimeVertexCount - paintVecs.Count];
                                paintVecs.AddRange(v);
                            }
                        }

                        compTime.Stop();
                        timing[1] = (int)compTime.ElapsedMilliseconds;
                        compTime.Restart();

                        // activeCount still holds last frame's value from the assignment further
                        // down. A vertex set active in the previous frame therefore keeps the GPU
                        // block running for one more frame even without samples.
                        bool hasDirtyVerts = false;
                        if (activeCount > 0 || samples.Count > 0)
                        {
                            hasDirtyVerts = true;
                        }

                        List<int> dirtyVerts = new List<int>();
                        runGPU = false;

                        // The single & is a non-short-circuit logical AND on bools. It gives the
                        // same result as &&, so runGPU means GPU enabled, key down and not
                        // painting.
                        if (enableGPU & kDown && !paint)
                        {
                            runGPU = true;
                        }

                        // The force block runs when the GPU is enabled and not painting with
                        // something active, or when runGPU and folding both hold.
                        if ((enableGPU && !paint && hasDirtyVerts) || (runGPU && foldingBehaviour))
                        {
                            int[] sTime = new int[5];
                            DiagStopwatch sw = new DiagStopwatch(DiagnosticsVerboseEnabled);
                            sw.Start();

                            // Any existing R-tree is replaced by an empty one before the GPU
                            // collection runs.
                            if (this._rTree.Count > 0)
                            {
                                this._rTree = new RTree();
                            }

                            // Active vertex indices come from the user-input kernels. Their count
                            // is stored in activeCount, which also drives next frame's
                            // hasDirtyVerts test.
                            int[] collectedActive = pCompute.CollectActiveVertexIndices(userInputKernels, RuntimeVertexCount);
                            dirtyVerts = collectedActive.Length > 0 ? new List<int>(collectedActive) : new List<int>();
                            activeCount = dirtyVerts.Count;

                            int exRun = 1;

                            sw.Stop();
                            sTime[0] = (int)sw.ElapsedMilliseconds;

                            sw.Restart();
                            // bendingWeights is reallocated each GPU frame: index 0 is bending
                            // resistance, index 1 is the edge-length weight. colDist is refreshed
                            // again here because this block can run without the folding branch
                            // above.
                            this.colDist[0] = (float)this.CollisionDistance;
                            this.colDist[1] = (float)this.CollisionWeight;
                            this.bendingWeights = new float[2];
                            this.bendingWeights[0] = (float)this.BendingResistanceWeight;
                            this.bendingWeights[1] = (float)this.EdgeLengthWeight;

                            // gpuActiveIndices is kept as a field, so the diagnostics text and
                            // later frames see the same array that was handed to CalculateVectors.
                            gpuActiveIndices = activeCount > 0 ? dirtyVerts.ToArray() : Array.Empty<int>();

                            if (exRun == 1)
                            {
                                if (gpuActiveIndices.Length > 0)
                                {
                                    sw.Stop();
                                    sTime[1] = (int)sw.ElapsedMilliseconds;

                                    sw.Restart();
                                    // The hash grid is anchored at the bounding box minimum, and
                                    // its cell size equals the collision distance. minBounds[0]
                                    // carries the same origin into CalculateVectors.
                                    Vector3 min = new Vector3(this.bbox.Min);
                                    this.minBounds[0] = min;
                                    gpuHash.MinBounds = min;
                                    gpuHash.CellSize = (float)this.CollisionDistance;
                                    sw.Stop();
                                    sTime[2] = (int)sw.ElapsedMilliseconds;

                                    sw.Restart();
                                    int[] exCount;
                                    // Scalar parameters are packed by slot: 0 mRad, 2
                                    // sculptingForce, 3 pForce, 4 paintforce only when mouseForce
                                    // is set, otherwise 0. Slot 1 is left at 0.
                                    float[] avgLengths = new float[5];
                                    avgLengths[0] = (float)mRad;
                                    avgLengths[2] = (float)sculptingForce;
                                    avgLengths[3] = (float)pForce;
                                    if (mouseForce)
                                    {
                                        avgLengths[4] = (float)paintforce;
                                    }
                                    // Samples and camera directions are converted to float vectors
                                    // index by index. If camDir is shorter than samples, this
                                    // throws and the outer catch records "Error in Update".
                                    Vector3[] samps = new Vector3[samples.Count];
                                    Vector3[] winDir = new Vector3[samples.Count];
                                    for (int i = 0; i < samples.Count; i++)
                                    {
                                        samps[i] = new Vector3(samples[i]);
                                        winDir[i] = new Vector3(camDir[i]);
                                    }
                                    // Active indices, half-edge data, the spatial hash, the sample
                                    // positions with their directions and the key codes all go to
                                    // the device in one call. The timing fields read from pCompute
                                    // just below come from this call.
                                    pCompute.CalculateVectors(
                                        kernelCluster,
                                        gpuVerts,
                                        gpuActiveIndices,
                                        this.colDist, this.minBounds, gpuHash, offsets3D,
                                        this.halfedges,
                                        activeHE.ToArray(),
                                        this.bendingWeights,
                                        foldingBehaviour,
                                        samps, avgLengths,
                                        vertexNeighbors,
                                        keys.ToArray(),
                                        winDir,

                                        out exCount
                                    );
                                    sw.Stop();
                                    sTime[3] = (int)sw.ElapsedMilliseconds;
                                    sw.Restart();

                                    sw.Stop();
                                    sTime[4] = (int)sw.ElapsedMilliseconds;

                                    // Built from pCompute's timing fields plus the local sTime
                                    // stages. The mode label depends only on eulerianBehaviour.
                                    gpuDiagnostics =
                                    $"\n[GPU Diagnostics]" +
                                    $"\n  -> Mode: {(eulerianBehaviour ? "Eulerian" : "Spatial Hash")}" +
                                    $"\n  -> Active Vertices: {this.gpuActiveIndices.Length}" +
                                    $"\n  -> Device Time: {pCompute.deviceTime}ms" +
                                    $"\n  -> SpatialHash Time: {pCompute.kernelTime}ms{pCompute.kernelDescription}{pCompute.kernelSort}" +
                                    $"\n  -> Search Time: {pCompute.searchTime}ms{pCompute.eulerianVals}" +
                                    $"\n  -> Bending Calc Time: {pCompute.bendingCalcTime}ms" +
                                    $"\n  -> Host Time: {pCompute.hostTime}ms" +
                                    $"\n  -> Total GPU Compute: {pCompute.deviceTotalTime}ms" +
                                    $"\n  -> Active Half Edges: {this.activeHE.Count}" +
                                    $"\n  -> Halfedge: {sTime[0]}ms" +
                                    $"\n  -> load data: {sTime[1]}ms" +
                                    $"\n  -> spatial hash: {sTime[2]}ms" +
                                    $"\n  -> wait for gpu: {sTime[3]}ms" +
                                    $"\n  -> add vectors: {sTime[4]}ms";
                                    // Slot 3 (Spatial Search) gets the search time only in
                                    // spatial-hash mode. Slot 4 gets the search time in Eulerian
                                    // mode and the bending time otherwise. Both are rounded up, so
                                    // 2.1ms is recorded as 3.
                                    timing[3] = (eulerianBehaviour) ? 0 : (int)Math.Ceiling(pCompute.searchTime);
                                    timing[4] = (eulerianBehaviour) ? (int)Math.Ceiling(pCompute.searchTime) : (int)Math.Ceiling(pCompute.bendingCalcTime);

                                }
                                else
                                {
                                    // In this branch sTime[1] and sTime[2] were never assigned, so
                                    // they report 0ms from the fresh array.
                                    gpuDiagnostics =
                                        $"\n[GPU Diagnostics]" +
                                        $"\n  -> Mode: {(eulerianBehaviour ? "Eulerian" : "Spatial Hash")}" +
                                        $"\n  -> Active Vertices: 0" +
                                        $"\n Active Half Edges: {this.activeHE.Count}" +
                                        $"\n  -> Search skipped: no active folding vertices this iteration" +
                                        $"\n  -> Halfedge: {sTime[0]}ms" +
                                        $"\n  -> load data: {sTime[1]}ms" +
                                        $"\n  -> spatial hash: {sTime[2]}ms";

                                    //no GPU bend update this frame
                                    if ((run && polish) | kDown)
                                    {
                                        if (gpuVerts != null)
                                        {
                                            // When the CPU mesh sync can be bypassed, this upload
                                            // is skipped, and the skip is only logged in verbose
                                            // mode.
                                            if (!CanBypassCpuMeshSync())
                                            {
                                                pCompute.painterlyMesh.updateMeshData(gpuVerts, _lastContext.GetAccelerator());
                                            }
                                            else if (DiagnosticsVerboseEnabled)
                                            {
                                                DiagVerboseAppend("\n[GPU Search]\n  -> Host mesh upload skipped (interop device state authoritative)");
                                            }
                                        }
                                    }
                                }
                            }
                            // compTime has been running since slot 1 was recorded, so this restart
                            // makes slot 5 time MoveVertices alone. When the block is skipped,
                            // slot 5 also includes the short span from that earlier restart.
                            compTime.Stop();
                            if (!enableGPU) { timing[3] = (int)compTime.ElapsedMilliseconds; }
                            compTime.Restart();
                        }

                        List<double> stepTimes = new List<double>();

                        // dirtyVerts is the GPU-collected active list, or empty when the GPU block
                        // did not run.
                        MoveVertices(samples, dirtyVerts, keys, camDir, kDown, paint, enableGPU, moveForce, borderDist, stepTimes);

                        compTime.Stop();
                        timing[5] = (int)compTime.ElapsedMilliseconds;
                        compTime.Restart();

                        // Records rTreeTest and the time elapsed since the restart just above.
                        rTreeRebuild = $"Rebuild: {rTreeTest}\n Time: {compTime.ElapsedMilliseconds}ms";

                        bool refreshTopo = false;

                        // Key codes 2, 3 and 4 each request a topology refresh. The first match is
                        // enough.
                        for (int i = 0; i < keys.Count; i++)
                        {
                            if (keys[i] == 3 || keys[i] == 4 || keys[i] == 2)
                            {
                                refreshTopo = true;
                                break;
                            }
                        }

                        DiagStopwatch st = new DiagStopwatch(DiagnosticsVerboseEnabled);

                        // Collects exception text from the mesh and polish stages. A successful
                        // mesh write clears it, and polish errors are appended afterwards.
                        string errorLog = "";

                        try
                        {
                            int[] colorTime = new int[5];

                            //update vertex positions in mesh
                            bool useDevicePackRadius = false;

                            // Mesh work is needed when vertices moved, the key is held, analysis
                            // was requested, or a final display sync is still pending from an
                            // earlier frame.
                            if (dirtyVerts.Count > 0 || kDown || updateAnalysis || pendingFinalDisplaySync)
                            {
                                try
                                {
                                    // Painting without a topology key skips the mesh write
                                    // entirely.
                                    if (!paint || refreshTopo)
                                    {
                                        DiagVerboseAppend("\n\n[Mesh Update Diagnostics]");
                                        st.Start();

                                        // When true, the host mesh is not touched: normals stay on
                                        // the GPU, and only the interop proxy gets the moved
                                        // vertices.
                                        bool skipHostMeshFamilyPreview = CanBypassCpuMeshSync();

                                        // The vertex-face topology is refreshed when its
                                        // per-vertex array is shorter than the current vertex
                                        // count, for example after vertices were added.
                                        if (!skipHostMeshFamilyPreview && vFT.FaceCount.Length < RuntimeVertexCount)
                                        {
                                            vFT = RuntimePainterlyMesh.Vertices.hostVertexFaceTopology;

                                            st.Stop();
                                            DiagVerboseAppend($"\nRebuild Face Topology: {st.ElapsedMilliseconds}ms");
                                            st.Restart();
                                        }

                                        //get moved or dirty verts (dirty GPU buffer may lag collection by one frame)
                                        int[] moveIndices = pCompute.ReadMoveVertexIndices();
                                        // Move indices are resolved in order: the GPU move buffer,
                                        // then this frame's dirtyVerts, then the retained set from
                                        // an earlier frame.
                                        if (moveIndices.Length == 0 && dirtyVerts.Count > 0)
                                        {
                                            moveIndices = dirtyVerts.ToArray();
                                        }

                                        bool usingRetainedDisplayVerts = false;

                                        // Retained vertices are used only when nothing moved this
                                        // frame and a final display sync is pending. This lets the
                                        // last moved set be shown once more.
                                        if (moveIndices.Length == 0 && pendingFinalDisplaySync && retainedDisplayVerts != null && retainedDisplayVerts.Count > 0)
                                        {
                                            moveIndices = retainedDisplayVerts.ToArray();
                                            usingRetainedDisplayVerts = true;
                                        }

                                        // The bypass path drops all retained state, so nothing is
                                        // replayed later through the host mesh.
                                        if (skipHostMeshFamilyPreview)
                                        {
                                            usingRetainedDisplayVerts = false;
                                            pendingFinalDisplaySync = false;
                                            retainedDisplayVerts = new List<int>();
                                        }

                                        // Both host-pack flags mirror the retained-replay choice.
                                        // They are cleared again when there is nothing to update,
                                        // or after the replay has been consumed.
                                        useHostRetainedDisplayPack = usingRetainedDisplayVerts;
                                        forceFullHostPackForFinalDisplay = usingRetainedDisplayVerts;
                                        try
                                        {
                                            //update normals
                                            error = false;
                                            // Order matters here: normals must be computed and
                                            // copied to the CPU before the gather, so the dirty
                                            // buffers that UpdateMeshUnsafe reads hold the new
                                            // positions and normals. A retained replay skips both
                                            // steps.
                                            if (moveIndices.Length > 0 && !usingRetainedDisplayVerts && !skipHostMeshFamilyPreview)
                                            {
                                                pCompute.CalculateDirtyVertexNormals(kernelCluster, moveIndices, copyToCpu: true);
                                                st.Stop();
                                                DiagVerboseAppend($"\nVertex Normal Calculation Time: {st.ElapsedMilliseconds}ms");
                                                st.Restart();

                                                pCompute.GatherDirtyVertexData(userInputKernels, moveIndices.Length, updateHostNormals: true);
                                                st.Stop();
                                                DiagVerboseAppend($"\nDirty Vertex Gather Time: {st.ElapsedMilliseconds}ms");
                                                st.Restart();
                                            }

                                            // The active face list is cleared on every mesh
                                            // update. Only a polish iteration fills it again.
                                            activeFaces = Array.Empty<int>();

                                            if (moveIndices.Length > 0)
                                            {
                                                // In host mode this frame's moved set is kept as
                                                // retainedDisplayVerts for a later final sync.
                                                // Bypass mode keeps it empty.
                                                updateVerts = new List<int>(moveIndices);
                                                if (!skipHostMeshFamilyPreview)
                                                {
                                                    retainedDisplayVerts = new List<int>(moveIndices);
                                                }
                                                else
                                                {
                                                    retainedDisplayVerts = new List<int>();
                                                }
                                            }
                                            else
                                            {
                                                updateVerts = new List<int>();
                                                useHostRetainedDisplayPack = false;
                                                forceFullHostPackForFinalDisplay = false;
                                            }

                                            if (moveIndices.Length > 0)
                                            {
                                                if (skipHostMeshFamilyPreview)
                                                {
                                                    if (!usingRetainedDisplayVerts)
                                                    {
                                                        pCompute.CalculateDirtyVertexNormals(kernelCluster, moveIndices, copyToCpu: false);
                                                        st.Stop();
                                                        DiagVerboseAppend($"\nVertex Normal Calculation Time: {st.ElapsedMilliseconds}ms (GPU only)");
                                                        st.Restart();
                                                    }
                                                    else
                                                    {
                                                        DiagVerboseAppend($"\nVertex Normal Calculation Time: retained preview reuse");
                                                    }

                                                    // Only the moved indices are written to the interop
                                                    // proxy (forceFull false), and the bypass
                                                    // diagnostics are appended with the moved flag set.
                                                    UpdateInteropProxyMeshVertices(moveIndices, forceFull: false);
                                                    AppendInteropCpuSyncBypassDiagnostics(ref st, true);
                                                }
                                                else
                                                {
                                                    PainterlyTypes.PainterlyMeshTypes.UserInput.DirtyVertexBuffers dirty = pCompute.painterlyMesh.DirtyVertices;
                                                    if (!usingRetainedDisplayVerts)
                                                    {
                                                        // Writes moveIndices.Length positions and normals
                                                        // from the host dirty buffers into tempMesh at those
                                                        // indices.
                                                        UpdateMeshUnsafe(tempMesh, moveIndices, moveIndices.Length, dirty.hostDirtyPositions, dirty.hostDirtyNormals);
                                                    }
                                                    // A replay writes nothing here. It only flags the
                                                    // cleanup that ends the retained-display state.
                                                    if (usingRetainedDisplayVerts) { useDevicePackRadius = true; }
                                                }
                                            }
                                            else if (skipHostMeshFamilyPreview)
                                            {
                                                DiagVerboseAppend($"\nVertex Normal Calculation Time: skipped (no dirty verts)");
                                                AppendInteropCpuSyncBypassDiagnostics(ref st, false);
                                            }

                                            errorLog = "";
                                        }
                                        catch (Exception e)
                                        {
                                            errorLog = e.ToString();
                                            eM = "Error in Mesh Update: \n" + e.Message;
                                            error = true;
                                        }
                                        if (!skipHostMeshFamilyPreview)
                                        {
                                            st.Stop();
                                            DiagVerboseAppend($"\nMesh Buffer Update Time: {st.ElapsedMilliseconds}ms");
                                            st.Restart();
                                        }
                                        st.Stop();
                                    }
                                }
                                catch (Exception e)
                                {

                                    // Vertex and face counts appear in the message only when
                                    // tempMesh exists. Otherwise they stay 0.
                                    int vertCountEx = 0, faceCountEx = 0;
                                    if (tempMesh != null)
                                    {
                                        vertCountEx = RuntimeVertexCount;
                                        faceCountEx = RuntimeFaceCount;
                                    }
                                    string meshDetailsEx =
                                        "Error Converting To Rhino Mesh: Null \n" +
                                        "Plankton Mesh Details: \n" +
                                            "Vertices: " + vertCountEx + "\n" +
                                            "Faces: " + faceCountEx;
                                    eM = "Error in Mesh Update: \n" + e.Message + "\n" + meshDetailsEx;

                                    error = true;
                                }

                                // A null tempMesh is reported every time this block runs. Its
                                // message replaces any earlier eM and adds the half-edge count.
                                if (tempMesh == null)
                                {
                                    error = true;

                                    int vertCountEx = RuntimeVertexCount;
                                    int faceCountEx = RuntimeFaceCount;
                                    int halfEdgeCountEx = RuntimeHalfEdgeCount;

                                    eM =
                                        "Error Converting To Rhino Mesh: Null \n" +
                                        "Plankton Mesh Details: \n" +
                                            "Vertices: " + vertCountEx + "\n" +
                                            "Faces: " + faceCountEx + "\n" +
                                            "Edges: " + halfEdgeCountEx;
                                }

                                if (dirtyVerts.Count > 0 || refreshTopo || polish || updateAnalysis)
                                {
                                    st.Restart();

                                    // The discards evaluate these members only for whatever their
                                    // getters do, and the values are not kept. cAnalysis is read
                                    // only when the GPU is disabled.
                                    if (!enableGPU)
                                    {
                                        _ = cAnalysis;
                                    }

                                    _ = dAnalysis;
                                    _ = noAnalysis;

                                    st.Stop();

                                }

                                if ((dirtyVerts.Count > 0 || updateAnalysis || pendingFinalDisplaySync) || useDevicePackRadius)
                                {
                                    st.Restart();

                                    // Snapshots activeRange into _activeRange once per mesh
                                    // update.
                                    _activeRange = activeRange;

                                    // updateAnalysis is a one-shot request that is consumed here.
                                    if (updateAnalysis)
                                    {
                                        updateAnalysis = false;
                                    }

                                    // After a retained replay, every retained-display flag and
                                    // list is reset, so the same vertices are not replayed in the
                                    // next frame.
                                    if (useDevicePackRadius)
                                    {
                                        pendingFinalDisplaySync = false;
                                        retainedDisplayVerts = new List<int>();
                                        useHostRetainedDisplayPack = false;
                                        forceFullHostPackForFinalDisplay = false;
                                        updateVerts = new List<int>();
                                        activeFaces = Array.Empty<int>();
                                    }

                                    st.Stop();

                                }
                            }

                            // The polish summary is only built when verbose diagnostics and polish
                            // are both on. Otherwise the builder is null, so the Append helpers
                            // below are called with null and must tolerate it.
                            bool verboseSummary = DiagnosticsVerboseEnabled && polish;
                            StringBuilder verboseSummaryBuilder = verboseSummary ? new StringBuilder(768) : null;
                            DiagStopwatch totalPolishWatch = DiagStopwatch.StartNew(verboseSummary);
                            DiagStopwatch stagePolishWatch = DiagStopwatch.StartNew(verboseSummary);
                            if (verboseSummaryBuilder != null)
                            {
                                AppendVerboseSectionHeader(verboseSummaryBuilder, "Polish Diagnostics");
                                AppendVerboseSectionLine(verboseSummaryBuilder, "Polish Enabled", polish);
                                AppendVerboseSectionLine(verboseSummaryBuilder, "GPU Sharp Edge Stream", gpuSharpEdgeStream);
                                AppendVerboseSectionLine(verboseSummaryBuilder, "Run", run);
                            }

                            int[] polishMoveVertices = Array.Empty<int>();
                            // Polish vertices are resolved in order: the GPU move buffer (a read
                            // failure counts as empty), then updateVerts from the mesh update,
                            // then dirtyVerts.
                            if (polish)
                            {
                                try
                                {
                                    polishMoveVertices = pCompute.ReadMoveVertexIndices();
                                }
                                catch
                                {
                                    polishMoveVertices = Array.Empty<int>();
                                }

                                if (polishMoveVertices == null || polishMoveVertices.Length == 0)
                                {
                                    if (updateVerts != null && updateVerts.Count > 0)
                                    {
                                        polishMoveVertices = updateVerts.ToArray();
                                    }
                                }

                                if (polishMoveVertices == null || polishMoveVertices.Length == 0)
                                {
                                    if (dirtyVerts.Count > 0)
                                    {
                                        polishMoveVertices = dirtyVerts.ToArray();
                                    }
                                }
                            }
                            stagePolishWatch.Stop();
                            AppendVerboseSectionTime(verboseSummaryBuilder, "Resolve Polish Vertices", stagePolishWatch.ElapsedMilliseconds);
                            AppendVerboseSectionLine(verboseSummaryBuilder, "Polish Vertices", polishMoveVertices != null ? polishMoveVertices.Length : 0);

                            // A polish iteration needs run and polish set and at least one
                            // resolved vertex.
                            bool runPolishIteration = run && polish && polishMoveVertices != null && polishMoveVertices.Length > 0;
                            AppendVerboseSectionLine(verboseSummaryBuilder, "Run Polish Iteration", runPolishIteration);
                            if (runPolishIteration)
                            {
                                int faceCount = RuntimeFaceCount;
                                int[] sourceActiveFaces = Array.Empty<int>();

                                // calculateTopology is a one-shot flag. It rebuilds the
                                // vertex-face, adjacent-face and edge topology from tempMesh, then
                                // clears itself.
                                if (calculateTopology)
                                {
                                    stagePolishWatch.Restart();
                                    vFT = RuntimePainterlyMesh.Vertices.hostVertexFaceTopology;
                                    aFT = new AdjacentFaceTopology(tempMesh);
                                    EdgeTopology.ConstructEdgeTopology(ref this.topoFaces, ref this.topoVerts, tempMesh);
                                    calculateTopology = false;
                                    stagePolishWatch.Stop();
                                    AppendVerboseSectionTime(verboseSummaryBuilder, "Refresh Topology From Mesh", stagePolishWatch.ElapsedMilliseconds);
                                }

                                try
                                {
                                    stagePolishWatch.Restart();
                                    // The face normals of the polish region are computed on the
                                    // device and copied to the host. The device's active-face list
                                    // and count are read back next.
                                    pCompute.CalculateNormals(kernelCluster, polishMoveVertices, true);
                                    stagePolishWatch.Stop();
                                    AppendVerboseSectionTime(verboseSummaryBuilder, "Build Polish Normals", stagePolishWatch.ElapsedMilliseconds);

                                    stagePolishWatch.Restart();
                                    var fnBuffers = pCompute.painterlyMesh.FaceNormals;
                                    fnBuffers.deviceFaceNormals.CopyToCPU(fnBuffers.hostFaceNormals);
                                    int[] activeFaceBuffer = fnBuffers.deviceActiveFaceIndices.GetAsArray1D();

                                    int[] activeCountBuf = new int[1];
                                    fnBuffers.deviceActiveFaceCount.CopyToCPU(activeCountBuf);
                                    int gpuActiveFaceCount = activeCountBuf[0];
                                    int normCap = fnBuffers.hostFaceNormals.Length;
                                    // The device count is clamped: a negative count becomes 0, and
                                    // a count above the host normal capacity falls back to the
                                    // face count. For example, count 5000, capacity 4000 and 3900
                                    // faces copies 3900. If the copy throws, the catch rebuilds
                                    // the list on the CPU.
                                    if (gpuActiveFaceCount < 0) { gpuActiveFaceCount = 0; }
                                    if (gpuActiveFaceCount > normCap) { gpuActiveFaceCount = faceCount; }

                                    sourceActiveFaces = new int[gpuActiveFaceCount];
                                    if (gpuActiveFaceCount > 0)
                                    {
                                        Array.Copy(activeFaceBuffer, 0, sourceActiveFaces, 0, gpuActiveFaceCount);
                                    }
                                    // The device active-face counter is reset to 0 after the read,
                                    // so the next normal pass counts from empty.
                                    fnBuffers.deviceActiveFaceCount.CopyFromCPU(new[] { 0 });
                                    stagePolishWatch.Stop();
                                    AppendVerboseSectionTime(verboseSummaryBuilder, "Flag Active Faces", stagePolishWatch.ElapsedMilliseconds);
                                }
                                catch (Exception polishNormEx)
                                {
                                    errorLog = errorLog + "\nPolish normal build error: " + polishNormEx;
                                    error = true;
                                    // In the fallback, active faces are rebuilt on the CPU from
                                    // the vertex-face topology, which is refreshed first if it is
                                    // missing or too short.
                                    if (vFT.FaceCount == null || vFT.FaceCount.Length < RuntimeVertexCount)
                                    {
                                        vFT = RuntimePainterlyMesh.Vertices.hostVertexFaceTopology;
                                    }
                                    sourceActiveFaces = BuildActiveFacesFast(polishMoveVertices, vFT, faceCount);
                                }

                                activeFaces = sourceActiveFaces ?? Array.Empty<int>();

                                stagePolishWatch.Restart();
                                // Runs one developability step on the device with fixed
                                // coefficients. Vertices are not copied back to the CPU, and the
                                // active-vertex count passed in is the polish set's length.
                                pCompute.RunDevelopabilityIteration(kernelCluster, activeRange,
                                    activeEdge,
                                    (float)borderDist,
                                    delta: 1.2f, nf: 1.0f,
                                    pf: 1.6f, uf: 1.0f,
                                    gpuActiveVertexCount: polishMoveVertices != null ? polishMoveVertices.Length : 0,
                                    copyVertsToCpu: false);
                                stagePolishWatch.Stop();
                                AppendVerboseSectionTime(verboseSummaryBuilder, "Run Developability Iteration", stagePolishWatch.ElapsedMilliseconds);

                                try
                                {
                                    stagePolishWatch.Restart();
                                    // Normals are rebuilt on the GPU only, and updateVerts becomes
                                    // the polish set. Retained and host-pack state is cleared,
                                    // matching the GPU interop display noted in the summary.
                                    pCompute.CalculateDirtyVertexNormals(kernelCluster, polishMoveVertices, copyToCpu: false);
                                    updateVerts = new List<int>(polishMoveVertices);
                                    retainedDisplayVerts = new List<int>();
                                    pendingFinalDisplaySync = false;
                                    useHostRetainedDisplayPack = false;
                                    forceFullHostPackForFinalDisplay = false;
                                    stagePolishWatch.Stop();
                                    AppendVerboseSectionTime(verboseSummaryBuilder, "Rebuild Dirty Normals", stagePolishWatch.ElapsedMilliseconds);
                                    AppendVerboseSectionLine(verboseSummaryBuilder, "Main Mesh Display", "GPU interop (post-polish publish)");
                                    AppendVerboseSectionLine(
                                        verboseSummaryBuilder,
                                        "Sharp Edge Overlay",
                                        gpuSharpEdgeStream ? "GPU evaluate + CPU line upload" : "CPU shadow mesh fallback");
                                }
                                catch (Exception polishMeshEx)
                                {
                                    errorLog = errorLog + "\nPolish mesh update error: " + polishMeshEx;
                                    eM = "Error in Polish Mesh Update: \n" + polishMeshEx.Message;
                                    error = true;
                                }

                                bool usePolishEdgePreviewSync = true;
                                AppendVerboseSectionLine(verboseSummaryBuilder, "Polish Edge Preview", usePolishEdgePreviewSync);
                                if (usePolishEdgePreviewSync)
                                {
                                    stagePolishWatch.Restart();
                                    if (gpuSharpEdgeStream)
                                    {
                                        // The three numeric arguments are passed to the device
                                        // sharp-edge evaluation unchanged.
                                        pCompute.UpdateSharpEdgeDisplay(kernelCluster, 24.0f, 72.0f, 0.02f, polishMoveVertices != null ? polishMoveVertices.Length : 0);
                                    }
                                    else
                                    {
                                        // π/6 radians is 30 degrees. The dirty list falls back to
                                        // the polish set when updateVerts is empty.
                                        double sharpEdgeThreshold = (float)(Math.PI / 6.0);
                                        List<int> dirtySharpVertices = (updateVerts != null && updateVerts.Count > 0) ? updateVerts : new List<int>(polishMoveVertices);
                                        // The edge count passed in is half the half-edge count,
                                        // since each edge has two half-edges: 1200 half-edges
                                        // gives 600.
                                        List<int> activeSharpHalfEdges = EdgeTopology.GetActiveEdges(
                                            topoVerts,
                                            activeRange,
                                            dirtySharpVertices,
                                            RuntimeHalfEdgeCount / 2,
                                            tempMesh.Vertices.Count
                                        );
                                        // The previous _SharpEdges array is passed in and replaced
                                        // by the result.
                                        _SharpEdges = Utilities.Display.CalculateSharpEdges(
                                            tempMesh,
                                            _SharpEdges,
                                            topoFaces,
                                            topoVerts,
                                            activeSharpHalfEdges,
                                            sharpEdgeThreshold
                                        );
                                    }
                                    stagePolishWatch.Stop();
                                    AppendVerboseSectionTime(verboseSummaryBuilder, "Update Sharp Edge Preview", stagePolishWatch.ElapsedMilliseconds);
                                }
                            }
                            else if (polish)
                            {
                                stagePolishWatch.Restart();
                                ClearSharpEdgeOverlayState(markDirty: true);
                                stagePolishWatch.Stop();
                                AppendVerboseSectionTime(verboseSummaryBuilder, "Clear Sharp Edge Overlay", stagePolishWatch.ElapsedMilliseconds);
                            }
                            totalPolishWatch.Stop();
                            AppendVerboseSectionTime(verboseSummaryBuilder, "Total Polish Time", totalPolishWatch.ElapsedMilliseconds);
                            if (verboseSummaryBuilder != null && verboseSummaryBuilder.Length > 0)
                            {
                                DiagVerboseAppend(verboseSummaryBuilder.ToString());
                            }

                            // Slot 6 ("Build Mesh / Polish") covers the mesh write and the polish
                            // stage. Reset also stops compTime.
                            compTime.Stop();
                            timing[6] = (int)compTime.ElapsedMilliseconds;
                            compTime.Reset();

                            errorLog += "\n Load Values" + colorTime[0] +
                            "\n Run Curvature Analysis" + colorTime[1] +
                            "\n Apply Color" + colorTime[2];

                        }
                        catch (Exception ex)
                        {
                            eM = "Error in Update: \n" + ex.Message;
                            error = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        eM = "Error in Update: \n" + ex.Message;
                        error = true;
                    }

                    // The interop frame is published only when this frame ran the GPU key-down
                    // path and a mesh exists. A successful finalize marks the main interop steady
                    // state and the runtime mesh as possibly modified.
                    if (runGPU && tempMesh != null)
                    {
                        try
                        {
                            // A plain Stopwatch always times the publish, but the result is only
                            // reported in verbose mode.
                            Stopwatch watch = new Stopwatch();
                            watch.Start();
                            if (TryFinalizeMainInteropFrameOnAsync(tempMesh))
                            {
                                _allowMainInteropSteadyState = true;
                                _runtimeMeshPossiblyModified = true;
                            }
                            watch.Stop();
                            if (DiagnosticsVerboseEnabled)
                            {
                                DiagVerboseAppend($"\n[Async Main Interop Publish]\n" +
                                    $"  -> Published: {interopFrameReady}\n" +
                                    $"  -> Time: {Math.Round(watch.Elapsed.TotalMilliseconds, 2)}ms");
                            }
                        }
                        catch (Exception ex)
                        {
                            if (DiagnosticsVerboseEnabled)
                            {
                                DiagVerboseAppend($"\n[Async Main Interop Publish]\n  -> Error: {ex.Message}");
                            }
                        }
                    }

                    time.Stop();
                    // Slots 7 to 9, read just below, hold the values titled Covered Stage Time,
                    // Untracked / Overhead and Update Total in DefaultDiagnosticTitles.
                    FinalizeFrameDiagnostics(time.ElapsedMilliseconds);
                    if (DiagnosticsVerboseEnabled)
                    {
                        DiagVerboseAppend(
                            $"\n\n[Frame Coverage]" +
                            $"\n  -> Covered Stage Time: {timing[7]}ms" +
                            $"\n  -> Untracked / Overhead: {timing[8]}ms" +
                            $"\n  -> Update Total: {timing[9]}ms");
                    }

                    // The verbose snapshot is committed after every append of this frame,
                    // including the coverage lines.
                    DiagVerboseCommitSnapshot();

                    // Set last, so it turns true only once the whole frame, diagnostics included,
                    // has finished.
                    asyncTest = true;
                });
            }

            /// <summary>
            /// Both lock objects are static, so locking on either one serializes across every
            /// AuroraSimulation instance.
            /// </summary>
            private static readonly object s_resetReuseLock = new object();
            private static readonly object s_runtimeKernelCacheLock = new object();

            /// <summary>
            /// Ten labels whose positions 0 to 9 line up with the timing slots written during
            /// Update.
            /// </summary>
            private static readonly string[] DefaultDiagnosticTitles = new string[]
            {
                "Split Faces: ",
                "Clear Forces: ",
                "Edge Forces: ",
                "Spatial Search: ",
                "Bending / Eulerian: ",
                "Process User Input: ",
                "Build Mesh / Polish: ",
                "Covered Stage Time: ",
                "Untracked / Overhead: ",
                "Update Total: "
            };

            /// <summary>
            /// Groups the static ownership report, its dense preview and an export mesh under one
            /// string key.
            /// </summary>
            private sealed class CachedStaticOwnershipArtifacts
            {
                public string Key;
                public MeshCore.FaceAdjacencyStaticOwnershipReport Report;
                public MeshCore.FaceAdjacencyDensePreview Preview;
                public Mesh ExportMesh;
            }

            /// <summary>
            /// Groups the edge cutover report with adjacent-face topology, the face and vertex
            /// topology tables and the sharp-edge lines, under one string key.
            /// </summary>
            private sealed class CachedEdgeCutoverArtifacts
            {
                public string Key;
                public MeshCore.FaceAdjacencyEdgeCutoverReport Report;
                public AdjacentFaceTopology AdjacentFaces;
                public int[,] TopoFaces;
                public int[,] TopoVerts;
                public Line[] SharpEdges;
            }

            private sealed class CachedKernelPrepArtifacts
            {
                public string Key;
                public MeshCore.FaceAdjacencyKernelPrepReport Report;
            }

            /// <summary>
            /// Bundles the face adjacency build result, keyed by BuildKey, with the three artifact
            /// sets. Each artifact set carries its own Key beside BuildKey.
            /// </summary>
            private sealed class ResetReuseCache
            {
                public string BuildKey;
                public MeshCore.FaceAdjacencyBuildResult BuildResult;
                public CachedStaticOwnershipArtifacts StaticOwnership;
                public CachedEdgeCutoverArtifacts EdgeCutover;
                public CachedKernelPrepArtifacts KernelPrep;
            }
        }
    }
}
