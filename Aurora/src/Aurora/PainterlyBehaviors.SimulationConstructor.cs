/*
 * Builds the simulation state for a reset from a Rhino mesh. The input is first cleaned in place
 * where needed. A face-adjacency (FAM) build, runtime and static preview/export are then produced,
 * or taken from a lock-guarded static cache, and the FAM runtime becomes the source of the
 * PainterlyMesh held by pCompute. GPU compute setup and edge-topology preparation start as
 * background tasks early and are joined later, each with a synchronous fallback. The mode snapshot
 * from s_resetValidationMode decides which probes run and whether cached artifacts may be reused.
 * Every stage is timed into resetSummary and resetTimings, and cancellation or fatal errors are
 * reported through statusUpdate and then rethrown.
 */
using ghgl;
using Grasshopper;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using PainterlyExpansion.PainterlyGPU;
using PainterlyExpansion.PainterlyTypes;
using Aurora;
using Aurora.Utilities;
using Aurora.PainterlyTypes;
using Aurora.PainterlyTypes.PainterlyMeshTypes.Topology;
using Aurora.PainterlyTypes.PainterlyMeshTypes;
using Aurora.MeshCore;
using ILGPU.Runtime;

namespace Aurora
{
    public partial class PainterlyBehaviors : GLShaderComponentBase
    {

        #region AuroraSimulation Class

        public partial class AuroraSimulation
        {
            /// <summary>
            /// startingMesh is changed in place by the cleanup steps (cull, weld, compact), and
            /// that same instance is later used for the cache key, bounding box and count checks.
            /// token is checked between major stages, so cancellation lands only at those points.
            /// statusUpdate may be null; the catch blocks invoke it with a null-conditional call.
            /// </summary>
            public AuroraSimulation(Mesh startingMesh, Mesh attMesh, CancellationToken token, Action<string> statusUpdate = null)
            {
                // The iteration counter restarts at zero for every newly constructed simulation.
                CurrentIteration = 0;
                // currentStage is overwritten as work advances. The catch blocks report whatever
                // label was set last, so a failure between two labels is attributed to the earlier
                // one.
                string? currentStage = "Start";
                // resetTimer runs for the whole constructor. Its elapsed time is fed to every
                // status post and is logged as the constructor total.
                var resetTimer = new System.Diagnostics.Stopwatch();
                // stageTimer is reused for each stage through Restart/Stop. Each stage reads
                // ElapsedMilliseconds right after Stop, and that same value goes into both
                // resetSummary and resetTimings.
                System.Diagnostics.Stopwatch stageTimer;
                resetTimer.Start();
                stageTimer = new System.Diagnostics.Stopwatch();
                stageTimer.Start();
                // Collects one line per timed stage through AppendResetTiming. At the end it is
                // concatenated into _ResetTimer together with the vertex, face and half-edge
                // counts.
                var resetSummary = new StringBuilder(1024);

                // Cancellation is logged, posted with progress 0 and rethrown. Any other exception
                // sets eM/error with the current stage name, posts a failure status and is also
                // rethrown, so a partly built simulation never returns normally.
                try
                {
                // The static mode is read once so that every decision in this reset uses the same
                // mode, even if the static value changes while the constructor runs.
                ResetValidationMode resetValidationMode = s_resetValidationMode;
                // Every stage timing is appended here, including zero-cost reused and failed
                // entries. The list is ranked and logged just before the constructor finishes.
                var resetTimings = new List<KeyValuePair<string, long>>(24);
                // In Production mode the mesh summaries use the Lite writer. Other modes write the
                // full summary at the same checkpoints.
                bool productionResetMode = resetValidationMode == ResetValidationMode.Production;
                ResetDebugLog.Write("PainterlyMesh.Reset", "----- AuroraSimulation constructor begin -----");
                if (productionResetMode)
                    ResetDebugLog.WriteMeshSummaryLite("PainterlyMesh.Reset", "Mesh before cleaning", startingMesh);
                else
                    ResetDebugLog.WriteMeshSummary("PainterlyMesh.Reset", "Mesh before cleaning", startingMesh);
                PostResetStatus(statusUpdate, "Converting Rhino mesh", resetTimer, 12.0, "Preparing mesh cleanup", "Capturing diagnostics");

                    // The mesh is checked for cancellation before any cleanup mutates it, so a
                    // cancelled reset leaves startingMesh untouched.
                    token.ThrowIfCancellationRequested();

                    // Holds one entry per cleanup step, in call order. A skipped step is stored
                    // with 0 ms, and all the values are summed later into the "Input Mesh
                    // Cleaning" total.
                    List<KeyValuePair<string, long>> meshCleaningTimings = new List<KeyValuePair<string, long>>(8);
                    // A single stopwatch serves every cleanup step. This works because
                    // runCleanupStep runs each action synchronously before the next step starts.
                    System.Diagnostics.Stopwatch meshCleanWatch = new System.Diagnostics.Stopwatch();

                    // Cleanup failures are caught here and recorded in eM/error without
                    // rethrowing. Construction then continues with startingMesh in whatever state
                    // the failing step left it.
                    try
                    {
                        currentStage = "Input Mesh Cleaning Start";
                        // fastAudit stays null if the audit step returns null. Each later guard
                        // treats null differently: null skips the cull steps but forces the vertex
                        // combine.
                        FastResetMeshAudit fastAudit = null;
                        // topologyCollapseLikely is set inside the weld step from the weld result
                        // and the count changes.
                        bool topologyCollapseLikely = false;
                        // This flag is raised by any step that actually removed faces or vertices.
                        // It forces the unused-vertex cull, because removing faces can leave
                        // vertices with no faces.
                        bool topologyMutatedDuringClean = false;
                        // Set only when the weld both reports a merge and reduces a count. It is
                        // the sole condition for running Compact.
                        bool structuralCleanupRan = false;
                        // The timing slot is added before the decision so the list order always
                        // matches call order. A skipped step rewrites that slot with a "
                        // (skipped)" suffix and 0 ms. A run step replaces the -1 placeholder with
                        // the measured milliseconds.
                        Action<string, bool, Action> runCleanupStep = (name, shouldRun, action) =>
                        {
                            meshCleaningTimings.Add(new KeyValuePair<string, long>(name, -1));

                            if (!shouldRun)
                            {
                                // The entry just appended is always the last one, because steps
                                // run one at a time on this thread.
                                var originalTiming = meshCleaningTimings[meshCleaningTimings.Count - 1];
                                meshCleaningTimings[meshCleaningTimings.Count - 1] =
                                    new KeyValuePair<string, long>(originalTiming.Key + " (skipped)", 0L);
                                ResetDebugLog.Write("PainterlyMesh.Reset", $"{name}: skipped");
                                return;
                            }

                            meshCleanWatch.Restart();
                            action();
                            meshCleanWatch.Stop();
                            long elapsedMilliseconds = meshCleanWatch.ElapsedMilliseconds;
                            meshCleaningTimings[meshCleaningTimings.Count - 1] = new KeyValuePair<string, long>(name, elapsedMilliseconds);
                            ResetDebugLog.Write("PainterlyMesh.Reset", $"{name}: {elapsedMilliseconds}ms");
                        };

                        PostResetStatus(statusUpdate, "Cleaning source mesh", resetTimer, 13.0, "Fast-path cleaning enabled", "Prepping runtime mesh");

                        // The fast audit always runs. The flags it reports decide which of the
                        // later, more expensive Rhino cleanup calls are needed.
                        runCleanupStep("Fast Audit", true, () =>
                        {
                            fastAudit = AuditMeshForFastReset(startingMesh, resetValidationMode);
                        });

                        // The cull runs only when the audit exists and reports degenerate or
                        // invalid faces. A null audit skips this step.
                        bool shouldRunRemoveDegenerateSearch = fastAudit != null &&
                                                               (fastAudit.HasDegenerateFaces || fastAudit.HasInvalidFaces);
                        runCleanupStep("Cull Degenerate Faces", shouldRunRemoveDegenerateSearch, () =>
                        {
                            // CullDegenerateFaces returns the number of faces removed. The |=
                            // keeps the flag true once any step has mutated topology; for example,
                            // removing 3 faces turns it on.
                            topologyMutatedDuringClean |= startingMesh.Faces.CullDegenerateFaces() > 0;
                        });
                        // This step is registered with shouldRun=false, so it always appears as
                        // skipped with 0 ms in the timings.
                        runCleanupStep("Extract Non-Manifold Edges", false, () => { });
                        ResetDebugLog.Write("PainterlyMesh.Reset", "Rhino non-manifold extraction bypassed during fast reset; topology builder classifies edge incidence during canonical topology build.");
                        // The cull runs after any earlier face removal, or when the audit knows
                        // the used-vertex count and reports unused vertices. If the audit cannot
                        // count used vertices and nothing was culled, the step is skipped.
                        bool shouldRunCullUnusedVertices = topologyMutatedDuringClean ||
                                                           (fastAudit != null &&
                                                            fastAudit.UsedVertexCountKnown &&
                                                            fastAudit.HasUnusedVertices);
                        runCleanupStep("Cull Unused Vertices", shouldRunCullUnusedVertices, () =>
                        {
                            topologyMutatedDuringClean |= startingMesh.Vertices.CullUnused() > 0;
                        });

                        // The short-circuit on fastAudit == null both prevents a null dereference
                        // and makes a missing audit force the combine. With an audit present, the
                        // combine runs when merges are reported, or when the merge state is known
                        // and a collapse is likely.
                        bool shouldRunCombineIdenticalVertices = fastAudit == null ||
                                                                 fastAudit.HasTopologyVertexMerges ||
                                                                 (fastAudit.TopologyMergeStateKnown &&
                                                                  fastAudit.TopologyCollapseLikely);
                        runCleanupStep("Combine Identical Vertices", shouldRunCombineIdenticalVertices, () =>
                        {
                            // The counts taken before the weld are what the checks after it
                            // compare against to decide whether the weld changed topology.
                            int preWeldVertexCount = startingMesh.Vertices.Count;
                            int preWeldFaceCount = startingMesh.Faces.Count;
                            double weldTolerance = ResolveTopologyWeldTolerance();
                            // Rhino's CombineIdentical(ignoreNormals, ignoreAdditional) returns
                            // true when vertices were merged. The bool is mapped to 1/0 for the
                            // checks below.
                            int welded = startingMesh.Vertices.CombineIdentical(true, true) ? 1 : 0;
                            int postWeldVertexCount = startingMesh.Vertices.Count;
                            int postWeldFaceCount = startingMesh.Faces.Count;
                            ResetDebugLog.Write(
                                "PainterlyMesh.Reset",
                                $"Fast-path topology weld: selected=1 shared=1 tolerance={weldTolerance:0.###############} v={preWeldVertexCount}->{postWeldVertexCount} f={preWeldFaceCount}->{postWeldFaceCount}");
                            // The preWeldVertexCount > 0 guard means an empty mesh never counts as
                            // collapsing through the count comparison. A merge, or any drop in
                            // vertices or faces (for example 1000 to 940 vertices), marks collapse
                            // as likely.
                            topologyCollapseLikely = welded > 0 ||
                                                     (preWeldVertexCount > 0 &&
                                                      ((postWeldVertexCount < preWeldVertexCount) ||
                                                       (postWeldFaceCount < preWeldFaceCount)));
                            // Both conditions are needed: a reported merge with unchanged counts
                            // marks collapse likely but does not trigger Compact.
                            if (welded > 0 &&
                                (postWeldVertexCount < preWeldVertexCount ||
                                 postWeldFaceCount < preWeldFaceCount))
                            {
                                topologyMutatedDuringClean = true;
                                structuralCleanupRan = true;
                            }
                        });
                        // Compact runs only after a weld that really shrank the mesh, so unchanged
                        // meshes skip it.
                        runCleanupStep("Compact", structuralCleanupRan, () =>
                        {
                            startingMesh.Compact();
                        });
                        // Like the non-manifold step, this is always recorded as skipped.
                        runCleanupStep("Rebuild Normals", false, () => { });
                        ResetDebugLog.Write("PainterlyMesh.Reset", "Rhino normal rebuild bypassed during reset; PainterlyMesh core build recalculates face + vertex normals.");
                        // The static tempMesh holds this same cleaned mesh instance. It is
                        // assigned only when every cleanup step above completed without throwing.
                        PainterlyBehaviors.tempMesh = startingMesh;

                        currentStage = "Input Mesh Cleaning End";
                    }
                    catch (Exception e)
                    {
                        // The constructor does not stop here; the FAM stages below run on the
                        // possibly partly cleaned mesh.
                        eM = "Error Cleaning Input Mesh: \n" + e.Message;
                        error = true;
                        ResetDebugLog.Write("PainterlyMesh.Reset", "Mesh cleaning error: " + e.Message);

                    }

                if (productionResetMode)
                    ResetDebugLog.WriteMeshSummaryLite("PainterlyMesh.Reset", "Mesh after cleaning", startingMesh);
                else
                    ResetDebugLog.WriteMeshSummary("PainterlyMesh.Reset", "Mesh after cleaning", startingMesh);
                // The channel is configured from the mode snapshot after cleanup and before the
                // FAM stages post their statuses.
                ConfigureResetStatusChannel(resetValidationMode);

                // Trusted builder validation is enabled only in Production. The capacity
                // multipliers are passed through to the builder unchanged.
                FaceAdjacencyBuildOptions famBuildOptions = new FaceAdjacencyBuildOptions
                {
                    DuplicateInputMesh = false,
                    TriangulateQuads = false,
                    FaceCapacityMultiplier = 5.0,
                    VertexCapacityMultiplier = 5.0,
                    FrontierCapacityMultiplier = 3.0,
                    UseTrustedBuilderValidation = resetValidationMode == ResetValidationMode.Production
                };

                // Full mode turns on the frontier/interior probes and read-only parity and turns
                // off all cache reuse. Production turns off the simulation probe and summary debug
                // output. A mode that is neither gets the simulation probe and reuse, but no
                // frontier probe or parity.
                bool runFrontierProbe = resetValidationMode == ResetValidationMode.Full;
                bool runReadOnlyParity = resetValidationMode == ResetValidationMode.Full;
                bool runSimulationProbe = resetValidationMode != ResetValidationMode.Production;
                bool allowResetBuildReuse = resetValidationMode != ResetValidationMode.Full;
                bool emitFaceAdjacencySummaryDebug = resetValidationMode != ResetValidationMode.Production;

                // The key is computed from the cleaned startingMesh. Every cache entry below
                // (build, static ownership, edge, kernel prep) is checked against it, or against a
                // key derived from it, with ordinal comparison.
                string resetCacheKey = ComputeResetCacheKey(startingMesh);
                // These four hit flags are written to the RESET.Cache log twice: once after the
                // FAM stages and once after kernel prep.
                bool buildCacheHit = false;
                bool staticOwnershipCacheHit = false;
                bool edgeCacheHit = false;
                bool kernelPrepCacheHit = false;
                Accelerator resetAccelerator = null;
                Task<ResetGpuWarmupArtifacts>? resetGpuWarmupTask = null;
                ResetGpuWarmupArtifacts? resetGpuWarmup = null;
                Task<ResetEdgeCutoverWarmupArtifacts>? resetEdgeCutoverWarmupTask = null;
                ResetEdgeCutoverWarmupArtifacts? resetEdgeCutoverWarmup = null;
                CachedEdgeCutoverArtifacts? reusedEdgeCutover = null;
                string? edgeCacheKey = null;
                // This is 30 degrees in radians. It is passed to every edge cutover path and
                // folded into the edge cache key, so a different value never reuses cached edge
                // data.
                double rad = Math.PI / 6.0;

                ResetDebugLog.Write(
                    "RESET.Mode",
                    "FaceAdjacency reset validation mode | Mode=" + resetValidationMode +
                    " | VerificationBuildEnabled=" + !allowResetBuildReuse +
                    " | BuildReuseAllowed=" + allowResetBuildReuse +
                    " | StatusUpdatesThrottled=" + (resetValidationMode == ResetValidationMode.Production) +
                    " | StatusCallbacksEnabled=" + (resetValidationMode != ResetValidationMode.Production) +
                    " | ReadOnlyParityEnabled=" + runReadOnlyParity +
                    " | SimulationProbeEnabled=" + runSimulationProbe +
                    " | FrontierProbeEnabled=" + runFrontierProbe +
                    " | InteriorProbeEnabled=" + runFrontierProbe);

                // A failure to get the accelerator only disables the background warmup. The
                // accelerator is requested again later, and that second attempt is not guarded.
                try
                {
                    if (_lastContext != null)
                        resetAccelerator = _lastContext.GetAccelerator();
                }
                catch (Exception warmupAcceleratorEx)
                {
                    resetAccelerator = null;
                    ResetDebugLog.Write("RESET.GPUWarmup", "Background GPU warmup skipped: accelerator acquisition failed | " + warmupAcceleratorEx.Message);
                }

                // The warmup runs on the thread pool while the FAM stages run here. It is joined
                // only when PainterlyCompute is needed.
                if (resetAccelerator != null)
                {
                    resetGpuWarmupTask = Task.Run(() => WarmResetGpuArtifacts(resetAccelerator));
                    ResetDebugLog.Write("RESET.GPUWarmup", "Background GPU warmup started | AcceleratorReady=True");
                }
                else
                {
                    ResetDebugLog.Write("RESET.GPUWarmup", "Background GPU warmup skipped: accelerator unavailable.");
                }

                // A failure in the FAM stages clears every FAM report and runtime but does not
                // rethrow, so the cleaned mesh becomes the reset authority. The FAM-native build
                // further down then throws because the runtime is null.
                try
                {
                    currentStage = "FaceAdjacencyMesh Verification";
                    // A cached build is taken only if its key matches and it reported Success. A
                    // failed build is never reused.
                    if (allowResetBuildReuse)
                    {
                        lock (s_resetReuseLock)
                        {
                            if (s_resetReuseCache != null &&
                                string.Equals(s_resetReuseCache.BuildKey, resetCacheKey, StringComparison.Ordinal) &&
                                s_resetReuseCache.BuildResult != null &&
                                s_resetReuseCache.BuildResult.Success)
                            {
                                LatestFaceAdjacencyBuildResult = s_resetReuseCache.BuildResult;
                                buildCacheHit = true;
                            }
                        }
                    }

                    // On a miss the build runs on startingMesh with the options above. The cache
                    // slot is then rekeyed, and its dependent artifacts are cleared so none built
                    // for a previous mesh survive.
                    if (!buildCacheHit)
                    {
                        PostResetStatus(statusUpdate, "Building FaceAdjacencyMesh verification", resetTimer, 24.0, "Static build only", "FAM reset cache miss");
                        { stageTimer.Restart(); LatestFaceAdjacencyBuildResult = FaceAdjacencyBuilder.Build(startingMesh, famBuildOptions); stageTimer.Stop(); }
                        AppendResetTiming(resetSummary, "FaceAdjacencyMesh Verification Build", stageTimer.ElapsedMilliseconds);
                        resetTimings.Add(new KeyValuePair<string, long>("FaceAdjacencyMesh Verification Build", stageTimer.ElapsedMilliseconds));
                        ResetDebugLog.Write("FAM.Build", "Static verification build completed in " + stageTimer.ElapsedMilliseconds + "ms");
                        if (allowResetBuildReuse)
                        {
                            lock (s_resetReuseLock)
                            {
                                // The cache object is created lazily. Each write happens under the
                                // same lock as the reads.
                                if (s_resetReuseCache == null)
                                    s_resetReuseCache = new ResetReuseCache();

                                s_resetReuseCache.BuildKey = resetCacheKey;
                                s_resetReuseCache.BuildResult = LatestFaceAdjacencyBuildResult;
                                // Static ownership, edge and kernel prep entries belong to the old
                                // key, so they are dropped when the build key changes.
                                s_resetReuseCache.StaticOwnership = null;
                                s_resetReuseCache.EdgeCutover = null;
                                s_resetReuseCache.KernelPrep = null;
                            }
                        }
                    }
                    else
                    {
                        // A reused build is still recorded, with 0 ms, so the timing summary shows
                        // the cache hit.
                        AppendResetTiming(resetSummary, "FaceAdjacencyMesh Verification Build (reused)", 0L);
                        resetTimings.Add(new KeyValuePair<string, long>("FaceAdjacencyMesh Verification Build (reused)", 0L));
                        ResetDebugLog.Write("FAM.Build", "Static verification build reused from reset cache.");
                    }
                    ResetDebugLog.WriteFaceAdjacencySummary("FAM.Validate", "FaceAdjacencyMesh verification", LatestFaceAdjacencyBuildResult);

                    // Count parity compares FAM vertex and face counts with the cleaned mesh. The
                    // result is only logged and does not gate later stages.
                    bool hasFamCountParity = LatestFaceAdjacencyBuildResult != null &&
                                             LatestFaceAdjacencyBuildResult.Mesh != null &&
                                             LatestFaceAdjacencyBuildResult.Mesh.VertexCount == startingMesh.Vertices.Count &&
                                             LatestFaceAdjacencyBuildResult.Mesh.FaceCount == startingMesh.Faces.Count;
                    ResetDebugLog.Write("FAM.Parity", "Static parity | MeshV=" + startingMesh.Vertices.Count + " | MeshF=" + startingMesh.Faces.Count + " | FAMV=" + (LatestFaceAdjacencyBuildResult?.Mesh != null ? LatestFaceAdjacencyBuildResult.Mesh.VertexCount : 0) + " | FAMF=" + (LatestFaceAdjacencyBuildResult?.Mesh != null ? LatestFaceAdjacencyBuildResult.Mesh.FaceCount : 0) + " | CountParity=" + hasFamCountParity);

                    // Reuse needs a matching key plus a non-null report and export mesh. The
                    // preview may be null in the cached entry, and it is copied as is.
                    CachedStaticOwnershipArtifacts? reusedStaticOwnership = null;
                    if (allowResetBuildReuse)
                    {
                        lock (s_resetReuseLock)
                        {
                            if (s_resetReuseCache != null &&
                                s_resetReuseCache.StaticOwnership != null &&
                                string.Equals(s_resetReuseCache.StaticOwnership.Key, resetCacheKey, StringComparison.Ordinal) &&
                                s_resetReuseCache.StaticOwnership.Report != null &&
                                s_resetReuseCache.StaticOwnership.ExportMesh != null)
                            {
                                reusedStaticOwnership = s_resetReuseCache.StaticOwnership;
                                LatestFaceAdjacencyStaticOwnershipReport = reusedStaticOwnership.Report;
                                LatestFaceAdjacencyDensePreview = reusedStaticOwnership.Preview;
                                LatestFaceAdjacencyExportMesh = reusedStaticOwnership.ExportMesh;
                                staticOwnershipCacheHit = true;
                            }
                        }
                    }

                    currentStage = "FaceAdjacencyRuntime Foundation";
                    PostResetStatus(statusUpdate, "Creating FaceAdjacencyMesh runtime foundation", resetTimer, 28.0, "Host-side SoA buffers", buildCacheHit ? "Cached build mesh" : "Fresh build mesh");
                    stageTimer.Restart();
                    System.Diagnostics.Stopwatch famRuntimeCreateTimer = System.Diagnostics.Stopwatch.StartNew();
                    FaceAdjacencyRuntimeCreateReport? famRuntimeCreateReport = null;
                    // If the build result or its Mesh is null, this dereference throws. The catch
                    // below then clears all FAM state.
                    LatestFaceAdjacencyRuntime = FaceAdjacencyRuntimeFactory.Create(LatestFaceAdjacencyBuildResult.Mesh, out famRuntimeCreateReport);
                    famRuntimeCreateTimer.Stop();
                    FaceAdjacencyDensePreview? famRuntimePreview = null;
                    Mesh? famRuntimeExportMesh = null;
                    System.Diagnostics.Stopwatch famRuntimeCountsTimer = System.Diagnostics.Stopwatch.StartNew();
                    // With cached static ownership, Describe reports on the cached preview/export.
                    // Otherwise Verify produces the preview and export mesh as out values, which
                    // the static ownership stage reads next.
                    if (reusedStaticOwnership != null)
                    {
                        famRuntimePreview = reusedStaticOwnership.Preview;
                        famRuntimeExportMesh = reusedStaticOwnership.ExportMesh;
                        LatestFaceAdjacencyRuntimeFoundationReport = FaceAdjacencyRuntimeFactory.Describe(
                            LatestFaceAdjacencyRuntime,
                            famRuntimePreview,
                            famRuntimeExportMesh,
                            emitFaceAdjacencySummaryDebug);
                        ResetDebugLog.Write("FAM.Runtime", "Runtime foundation reused static-ownership preview/export cache for verification counts.");
                    }
                    else
                    {
                        LatestFaceAdjacencyRuntimeFoundationReport = FaceAdjacencyRuntimeFactory.Verify(
                            LatestFaceAdjacencyRuntime,
                            out famRuntimePreview,
                            out famRuntimeExportMesh,
                            emitFaceAdjacencySummaryDebug);
                    }
                    famRuntimeCountsTimer.Stop();
                    long famRuntimeCountsMs = famRuntimeCountsTimer.ElapsedMilliseconds;
                    // famRuntimeCreateTimer covers only runtime creation, while stageTimer also
                    // includes Describe/Verify. The log lists both so the verify cost is the
                    // difference.
                    stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Runtime Foundation", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Runtime Foundation", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.Runtime", "Runtime foundation created in " + stageTimer.ElapsedMilliseconds + "ms"); ResetDebugLog.Write("FAM.Runtime", "Runtime foundation phases | RuntimeCreate=" + famRuntimeCreateTimer.ElapsedMilliseconds + "ms | Verify=" + famRuntimeCountsMs + "ms | StageTotal=" + stageTimer.ElapsedMilliseconds + "ms"); if (famRuntimeCreateReport != null) ResetDebugLog.Write("FAM.Runtime", "Runtime create detail | SeedInit=" + famRuntimeCreateReport.SeedInitMs + "ms | VertexCopy=" + famRuntimeCreateReport.VertexCopyMs + "ms | FaceCopy=" + famRuntimeCreateReport.FaceCopyMs + "ms | SeedAssign=" + famRuntimeCreateReport.SeedAssignMs + "ms | FaceNormals=" + famRuntimeCreateReport.FaceNormalsMs + "ms | VertexNormals=" + famRuntimeCreateReport.VertexNormalsMs + "ms | FrontierCopy=" + famRuntimeCreateReport.FrontierCopyMs + "ms | VertexNormalsSource=" + (string.IsNullOrWhiteSpace(famRuntimeCreateReport.VertexNormalsSource) ? "Unknown" : famRuntimeCreateReport.VertexNormalsSource) + " | Total=" + famRuntimeCreateReport.TotalMs + "ms");
                    ResetDebugLog.WriteFaceAdjacencyRuntimeSummary("FAM.Runtime", "FaceAdjacencyRuntime foundation", LatestFaceAdjacencyRuntime, LatestFaceAdjacencyRuntimeFoundationReport);
                    if (productionResetMode &&
                        LatestFaceAdjacencyRuntimeFoundationReport != null &&
                        !LatestFaceAdjacencyRuntimeFoundationReport.PreviewMaterialized)
                    {
                        ResetDebugLog.Write("FAM.Runtime", "Production reset deferred CPU dense preview materialization; runtime display preview remains GPU-owned.");
                    }

                    currentStage = "FaceAdjacency Static Ownership";
                    // PrepareAndVerify receives the runtime-foundation preview/export as inputs
                    // and returns its own static preview/export. Those become
                    // LatestFaceAdjacencyDensePreview and LatestFaceAdjacencyExportMesh.
                    if (!staticOwnershipCacheHit)
                    {
                        PostResetStatus(statusUpdate, "Preparing FAM static preview/export ownership", resetTimer, 30.0, "Verification-only static artifacts", "FAM static cache miss");
                        stageTimer.Restart();
                        FaceAdjacencyDensePreview? famStaticPreview = null;
                        Mesh? famStaticExportMesh = null;
                        // This only logs. The preview is required for the reuse message only when
                        // summary debug is on; the export mesh is always required.
                        if ((famRuntimePreview != null || !emitFaceAdjacencySummaryDebug) && famRuntimeExportMesh != null)
                        {
                            ResetDebugLog.Write("FAM.Static", "Reusing runtime-foundation preview/export artifacts for static ownership verification.");
                        }
                        // The boundary vertex count is passed as a nullable so a missing build
                        // result reaches PrepareAndVerify as null rather than 0.
                        int? boundaryProxyCount = LatestFaceAdjacencyBuildResult != null
                            ? LatestFaceAdjacencyBuildResult.BoundaryVertexCount
                            : (int?)null;
                        LatestFaceAdjacencyStaticOwnershipReport = FaceAdjacencyStaticOwnership.PrepareAndVerify(
                            LatestFaceAdjacencyRuntime,
                            startingMesh,
                            boundaryProxyCount,
                            famRuntimePreview,
                            famRuntimeExportMesh,
                            out famStaticPreview,
                            out famStaticExportMesh,
                            emitFaceAdjacencySummaryDebug);
                        LatestFaceAdjacencyDensePreview = famStaticPreview;
                        LatestFaceAdjacencyExportMesh = famStaticExportMesh;
                        stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Static Ownership", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Static Ownership", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.Static", "Static preview/export ownership prepared in " + stageTimer.ElapsedMilliseconds + "ms");
                        // This write replaces only the StaticOwnership entry. The edge and kernel
                        // entries are left as they are and carry their own keys.
                        if (allowResetBuildReuse)
                        {
                            lock (s_resetReuseLock)
                            {
                                if (s_resetReuseCache == null)
                                    s_resetReuseCache = new ResetReuseCache();

                                s_resetReuseCache.StaticOwnership = new CachedStaticOwnershipArtifacts
                                {
                                    Key = resetCacheKey,
                                    Report = LatestFaceAdjacencyStaticOwnershipReport,
                                    Preview = LatestFaceAdjacencyDensePreview,
                                    ExportMesh = LatestFaceAdjacencyExportMesh
                                };
                            }
                        }
                    }
                    else
                    {
                        AppendResetTiming(resetSummary, "FAM Static Ownership (reused)", 0L);
                        resetTimings.Add(new KeyValuePair<string, long>("FAM Static Ownership (reused)", 0L));
                        ResetDebugLog.Write("FAM.Static", "Static preview/export ownership reused from reset cache.");
                    }
                    ResetDebugLog.WriteFaceAdjacencyStaticOwnershipSummary("FAM.Static", "FaceAdjacencyMesh static ownership", LatestFaceAdjacencyStaticOwnershipReport);
                    if (productionResetMode &&
                        LatestFaceAdjacencyStaticOwnershipReport != null &&
                        !LatestFaceAdjacencyStaticOwnershipReport.PreviewMaterialized)
                    {
                        ResetDebugLog.Write("FAM.Static", "Production reset kept static ownership on export-mesh verification only; CPU dense preview was deferred.");
                    }

                    // Background edge work starts only when static ownership is ready and a
                    // runtime exists. The same readiness test, together with a valid export mesh,
                    // gates joining it later.
                    if (LatestFaceAdjacencyStaticOwnershipReport != null &&
                        LatestFaceAdjacencyStaticOwnershipReport.ReadyForStaticOwnership &&
                        LatestFaceAdjacencyRuntime != null)
                    {
                        // The edge cache key joins the mesh key with rad, so both must match for
                        // reuse.
                        edgeCacheKey = ComposeEdgeCacheKey(resetCacheKey, rad);
                        if (allowResetBuildReuse)
                        {
                            lock (s_resetReuseLock)
                            {
                                // An edge entry is reused only when its key matches and it holds a
                                // report.
                                if (s_resetReuseCache != null &&
                                    s_resetReuseCache.EdgeCutover != null &&
                                    string.Equals(s_resetReuseCache.EdgeCutover.Key, edgeCacheKey, StringComparison.Ordinal) &&
                                    s_resetReuseCache.EdgeCutover.Report != null)
                                {
                                    reusedEdgeCutover = s_resetReuseCache.EdgeCutover;
                                    edgeCacheHit = true;
                                }
                            }
                        }

                        if (reusedEdgeCutover != null)
                        {
                            ResetDebugLog.Write("RESET.EdgeWarmup", "Background edge cutover skipped: reusable reset cache hit.");
                        }
                        else
                        {
                            try
                            {
                                // Integer math estimates edges for a closed triangle mesh when no
                                // projection is available: 1000 faces give 3000/2 = 1500, and 1001
                                // faces give 3003/2 = 1501.
                                int expectedEdgeCount = LatestFaceAdjacencyBuildResult != null && LatestFaceAdjacencyBuildResult.ProjectedRuntimeEdgeCount > 0
                                    ? LatestFaceAdjacencyBuildResult.ProjectedRuntimeEdgeCount
                                    : Math.Max(0, LatestFaceAdjacencyRuntime.FaceCount * 3 / 2);
                                int expectedFaceCount = LatestFaceAdjacencyRuntime != null
                                    ? LatestFaceAdjacencyRuntime.FaceCount
                                    : RuntimePainterlyMesh.FaceCount;
                                // The prep time is a fixed 0 because no input is prepared on this
                                // path. The value is only reported.
                                long edgeCutoverInputPrepMs = 0L;
                                // The runtime is copied into a local so the lambda captures this
                                // instance. The FAM catch block may later set
                                // LatestFaceAdjacencyRuntime to null.
                                FaceAdjacencyRuntime edgeCutoverRuntime = LatestFaceAdjacencyRuntime;
                                resetEdgeCutoverWarmupTask = Task.Run(() => WarmResetEdgeCutoverArtifacts(
                                    edgeCutoverRuntime,
                                    rad,
                                    expectedFaceCount,
                                    expectedEdgeCount,
                                    edgeCutoverInputPrepMs));
                                ResetDebugLog.Write("RESET.EdgeWarmup", "Background edge cutover started | Source=FAMRuntime | ExpectedFaces=" + expectedFaceCount + " | ExpectedEdges=" + expectedEdgeCount + " | InputPrepMs=" + edgeCutoverInputPrepMs);
                            }
                            catch (Exception edgeWarmupEx)
                            {
                                // If the task cannot be started, the handle is cleared. The edge
                                // section later then builds the cutover synchronously from the
                                // runtime.
                                resetEdgeCutoverWarmupTask = null;
                                ResetDebugLog.Write("RESET.EdgeWarmup", "Background edge cutover skipped: " + edgeWarmupEx.Message);
                            }
                        }
                    }
                    else
                    {
                        ResetDebugLog.Write("RESET.EdgeWarmup", "Background edge cutover skipped: static ownership not ready.");
                    }

                    // KernelPrepCacheHit is still false at this point, because kernel prep runs
                    // much later.
                    ResetDebugLog.Write("RESET.Cache", "FaceAdjacency reset cache | Key=" + resetCacheKey + " | BuildCacheHit=" + buildCacheHit + " | StaticOwnershipCacheHit=" + staticOwnershipCacheHit + " | EdgeCacheHit=" + edgeCacheHit + " | KernelPrepCacheHit=" + kernelPrepCacheHit);

                    // The probes run only in Full mode. Each returns its own runtime, preview and
                    // export mesh through out parameters, and these are kept apart from
                    // LatestFaceAdjacencyRuntime in the GrowthProbe and RefineProbe fields.
                    if (runFrontierProbe)
                    {
                        currentStage = "FaceAdjacency Frontier Growth Probe";
                        PostResetStatus(statusUpdate, "Probing FaceAdjacency frontier append path", resetTimer, 32.0, "Append-only growth on cloned runtime", "Legacy runtime remains isolated from validation probes");
                        // The probe count is min(16, FrontierWritePtr) when the pointer is
                        // positive, otherwise 8. For example, a pointer of 40 gives 16, 5 gives 5,
                        // and 0 gives 8. The 0.75f is passed unchanged to the probe.
                        stageTimer.Restart(); LatestFaceAdjacencyGrowthProbeReport = FaceAdjacencyFrontierGrowth.ProbeAppendOnly(
                            LatestFaceAdjacencyRuntime,
                            LatestFaceAdjacencyRuntime != null && LatestFaceAdjacencyRuntime.FrontierWritePtr > 0
                                ? Math.Min(16, LatestFaceAdjacencyRuntime.FrontierWritePtr)
                                : 8,
                            0.75f,
                            out FaceAdjacencyRuntime? famGrowthRuntime,
                            out FaceAdjacencyDensePreview? famGrowthPreview,
                            out Mesh? famGrowthExportMesh);
                        LatestFaceAdjacencyGrowthProbeRuntime = famGrowthRuntime;
                        LatestFaceAdjacencyGrowthProbePreview = famGrowthPreview;
                        LatestFaceAdjacencyGrowthProbeExportMesh = famGrowthExportMesh; stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Frontier Growth Probe", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Frontier Growth Probe", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.Growth", "Frontier append probe completed in " + stageTimer.ElapsedMilliseconds + "ms");
                        ResetDebugLog.WriteFaceAdjacencyGrowthSummary("FAM.Growth", "FaceAdjacencyMesh frontier growth probe", LatestFaceAdjacencyGrowthProbeReport);

                        currentStage = "FaceAdjacency Interior Refinement Probe";
                        PostResetStatus(statusUpdate, "Probing FaceAdjacency interior refine path", resetTimer, 34.0, "Centroid fan refine on cloned runtime", "Legacy runtime remains isolated from validation probes");
                        // The count is min(8, max(0, InteriorWatermark + 1)). A watermark of -1
                        // gives 0, 3 gives 4, and 20 gives 8. A null runtime gives 0.
                        stageTimer.Restart(); LatestFaceAdjacencyRefineProbeReport = FaceAdjacencyInteriorRefinement.ProbeCentroidRefine(
                            LatestFaceAdjacencyRuntime,
                            LatestFaceAdjacencyRuntime != null
                                ? Math.Min(8, Math.Max(0, LatestFaceAdjacencyRuntime.InteriorWatermark + 1))
                                : 0,
                            out FaceAdjacencyRuntime? famRefineRuntime,
                            out FaceAdjacencyDensePreview? famRefinePreview,
                            out Mesh? famRefineExportMesh);
                        LatestFaceAdjacencyRefineProbeRuntime = famRefineRuntime;
                        LatestFaceAdjacencyRefineProbePreview = famRefinePreview;
                        LatestFaceAdjacencyRefineProbeExportMesh = famRefineExportMesh; stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Interior Refinement Probe", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Interior Refinement Probe", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.Refine", "Interior refine probe completed in " + stageTimer.ElapsedMilliseconds + "ms");
                        ResetDebugLog.WriteFaceAdjacencyRefineSummary("FAM.Refine", "FaceAdjacencyMesh interior refinement probe", LatestFaceAdjacencyRefineProbeReport);
                    }
                    else
                    {
                        // Outside Full mode the probe results are cleared, so results from an
                        // earlier reset are not shown as current.
                        LatestFaceAdjacencyGrowthProbeReport = null;
                        LatestFaceAdjacencyGrowthProbeRuntime = null;
                        LatestFaceAdjacencyGrowthProbePreview = null;
                        LatestFaceAdjacencyGrowthProbeExportMesh = null;
                        LatestFaceAdjacencyRefineProbeReport = null;
                        LatestFaceAdjacencyRefineProbeRuntime = null;
                        LatestFaceAdjacencyRefineProbePreview = null;
                        LatestFaceAdjacencyRefineProbeExportMesh = null;
                        ResetDebugLog.Write("FAM.Growth", "Frontier append probe skipped in " + resetValidationMode + " reset mode.");
                        ResetDebugLog.Write("FAM.Refine", "Interior refine probe skipped in " + resetValidationMode + " reset mode.");
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is rethrown unchanged so the outer handler can report it; the
                    // catch below would otherwise swallow it.
                    throw;
                }
                catch (Exception ex)
                {
                    // The failed stage gets a timing entry from the stage timer. Every FAM report,
                    // runtime, preview and export is nulled so later readiness checks see an
                    // absent FAM, and nothing from a failed stage is used.
                    stageTimer.Stop();
                    string failedStageName = string.IsNullOrWhiteSpace(currentStage) ? "FaceAdjacencyMesh Verification" : currentStage!;
                    AppendResetTiming(resetSummary, failedStageName + " (failed)", stageTimer.ElapsedMilliseconds);
                    resetTimings.Add(new KeyValuePair<string, long>(failedStageName + " (failed)", stageTimer.ElapsedMilliseconds));
                    LatestFaceAdjacencyBuildResult = null;
                    LatestFaceAdjacencyReadOnlyParityReport = null;
                    LatestFaceAdjacencyRuntime = null;
                    LatestFaceAdjacencyRuntimeFoundationReport = null;
                    LatestFaceAdjacencyStaticOwnershipReport = null;
                    LatestFaceAdjacencyGrowthProbeReport = null;
                    LatestFaceAdjacencyGrowthProbeRuntime = null;
                    LatestFaceAdjacencyDensePreview = null;
                    LatestFaceAdjacencyExportMesh = null;
                    LatestFaceAdjacencyGrowthProbePreview = null;
                    LatestFaceAdjacencyGrowthProbeExportMesh = null;
                    LatestFaceAdjacencyRefineProbeReport = null;
                    LatestFaceAdjacencyRefineProbeRuntime = null;
                    LatestFaceAdjacencyRefineProbePreview = null;
                    LatestFaceAdjacencyRefineProbeExportMesh = null;
                    LatestFaceAdjacencySimulationProbeReport = null;
                    LatestFaceAdjacencyKernelPrepReport = null;
                    LatestFaceAdjacencyKernelCutoverReport = null;
                    LatestFaceAdjacencyResetAuthorityReport = null;
                    LatestFaceAdjacencyLegacyQuarantineReport = null;
                    LatestFaceAdjacencyDeletionReadinessReport = null;
                    LatestFaceAdjacencyDeletionExecutionReport = null;
                    ResetDebugLog.Write("FAM.Build", failedStageName + " failed after " + stageTimer.ElapsedMilliseconds + "ms | " + ex.Message);
                }

                token.ThrowIfCancellationRequested();
                // The cleaned mesh is the default authority. The FAM export mesh replaces it only
                // when static ownership is ready and the export mesh reports IsValid.
                Mesh resetAuthorityMesh = startingMesh;
                bool famSelectedAsResetAuthority = false;
                string resetAuthoritySource = "CleanedMeshFallback";
                string resetAuthorityReason = "FaceAdjacency static ownership was not ready; using the cleaned mesh as reset/runtime authority.";
                bool spatialHashCreated = false;
                bool runtimeTrianglesFromExport = false;
                bool borderRangeReady = false;
                LatestFaceAdjacencyResetAuthorityReport = null;
                LatestFaceAdjacencyLegacyQuarantineReport = null;
                LatestFaceAdjacencyDeletionReadinessReport = null;
                LatestFaceAdjacencyDeletionExecutionReport = null;
                if (LatestFaceAdjacencyStaticOwnershipReport != null &&
                    LatestFaceAdjacencyStaticOwnershipReport.ReadyForStaticOwnership &&
                    LatestFaceAdjacencyExportMesh != null &&
                    LatestFaceAdjacencyExportMesh.IsValid)
                {
                    resetAuthorityMesh = LatestFaceAdjacencyExportMesh;
                    famSelectedAsResetAuthority = true;
                    resetAuthoritySource = "FAMExportMesh";
                    resetAuthorityReason = "Using FaceAdjacency export mesh as the reset/runtime authority source.";
                }
                if (productionResetMode)
                    ResetDebugLog.WriteMeshSummaryLite("FAM.ResetAuthority", "Selected reset authority mesh", resetAuthorityMesh);
                else
                    ResetDebugLog.WriteMeshSummary("FAM.ResetAuthority", "Selected reset authority mesh", resetAuthorityMesh);

                    // mV is the authority mesh's vertex count, and every per-vertex working array
                    // below is sized to it. The PainterlyMesh built later must match it exactly,
                    // or the constructor throws.
                    int mV = resetAuthorityMesh?.Vertices.Count ?? startingMesh.Vertices.Count;
                    // Skipped steps add 0, so the total is the sum of the steps that ran. The
                    // per-step entries are also copied into resetTimings for ranking.
                    long meshCleanMs = meshCleaningTimings.Sum(kv => kv.Value);
                    resetTimings.AddRange(meshCleaningTimings);
                    resetTimings.Add(new KeyValuePair<string, long>("Input Mesh Cleaning", meshCleanMs));
                    AppendResetTiming(resetSummary, "Input Mesh Cleaning", meshCleanMs);

                    stageTimer.Restart();

                    #region Create Topology

                    currentStage = "Topology Start";
                    calculateTopology = true;
                    PostResetStatus(statusUpdate, "Building topology and vertex arrays", resetTimer, 18.0);
                    token.ThrowIfCancellationRequested();
                    // These collections start empty for each new simulation. The working arrays
                    // that follow are sized to mV.
                    activeHE = new List<int>();
                    activeCount = 0;
                    pV = new List<Point3f>();
                    pF = new List<Rhino.Geometry.MeshFace>();

                    currentStage = "Topology Start2";

                    currentStage = "Topology Start3";

                    activeFlags = new bool[mV];

                    currentStage = "Topology Start5";

                    currentStage = "Topology Start6";

                    currentStage = "Topology Start7";

                    currentStage = "Topology End";
                    #endregion

                    #region GPU Set-Up

                    PostResetStatus(statusUpdate, "Allocating GPU-side working arrays", resetTimer, 24.0);
                    token.ThrowIfCancellationRequested();
                    currentStage = "GPU Start";

                    // paintVecs only receives capacity mV and stays empty. totalWeightedMoves is
                    // refilled with mV zero vectors after the mesh upload.
                    totalWeightedMoves = new List<Vector3d>();
                    paintVecs = new List<Vector3d>(mV);
                    totalWeights = new List<double>();
                    visitedVert = new List<bool>();

                    // timing gets one zero entry per diagnostic title so that indexed writes by
                    // title position stay in range.
                    timing = new List<int>();
                    timing.AddRange(new int[DefaultDiagnosticTitles.Length]);

                    // activeRange holds one zero per vertex.
                    activeRange = new List<float>();
                    activeRange.AddRange(new float[mV]);

                    stageTimer.Stop(); AppendResetTiming(resetSummary, "Topology + Working Arrays", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("Topology + Working Arrays", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("PainterlyMesh.Reset", "Topology + Working Arrays: " + stageTimer.ElapsedMilliseconds + "ms");

                    stageTimer.Restart();
                    _rTree = new RTree();

                    cols = new List<Color>();

                    currentStage = "GPU End";

                    #endregion

                    #region Calculate Curvature

                    PostResetStatus(statusUpdate, "Preparing curvature and analysis buffers", resetTimer, 30.0);
                    token.ThrowIfCancellationRequested();
                    // The list is zero-filled, so the average stored here is 0. With mV == 0 the
                    // list is empty and Average throws InvalidOperationException, which the outer
                    // catch reports under "Curvature Start".
                    curvature = new List<float>();
                    curvature.AddRange(new float[mV]);
                    averageCurvature = new float[1];

                    currentStage = "Curvature Start";

                    averageCurvature[0] = curvature.Average();

                    #endregion

                    #region Create Spatial Hash Seed
                    PostResetStatus(statusUpdate, "Preparing spatial hash and edge topology", resetTimer, 34.0);

                    currentStage = "Hash Start";
                    token.ThrowIfCancellationRequested();
                    colDist = new float[4];

                    currentStage = "Hash Start2";
                    currentStage = "Hash Start3";
                    currentStage = "Hash Start4";
                    // Two slots are allocated, but only index 0 (the hash minimum) is filled here.
                    minBounds = new Vector3[2];

                    gpuHash = new SpatialHash();

                    // Rhino's GetBoundingBox(false) returns a fast, possibly loose box of the
                    // cleaned mesh. Scaling by 1.1 about the center pads every side by 5%: a 0–10
                    // extent becomes -0.5–10.5.
                    Rhino.Geometry.BoundingBox atBound = startingMesh.GetBoundingBox(false);

                    atBound.Transform(Rhino.Geometry.Transform.Scale(atBound.Center, 1.1));
                    PainterlyExpansion.PainterlyTypes.Vector3 gpuAtMinBound = new Vector3(atBound.Min);
                    minBounds[0] = gpuAtMinBound;
                    PostResetStatus(statusUpdate, "Creating initial spatial hash seed", resetTimer, 38.0);
                    // The hash is seeded from the authority mesh with the padded minimum as origin
                    // and CollisionDistance as cell size. spatialHashCreated later feeds the
                    // authority report.
                    gpuHash.CreateSpatialHash(resetAuthorityMesh, gpuAtMinBound, (float)CollisionDistance, mV);
                    offsets3D = gpuHash.offsets3D;
                    spatialHashCreated = true;

                    currentStage = "Hash Start5";

                    PostResetStatus(statusUpdate, "Deferring edge topology preview until PainterlyMesh is ready", resetTimer, 42.0);

                    currentStage = "Hash Start6";
                    #endregion

                    currentStage = "Kernel Start";
                    PostResetStatus(statusUpdate, "Preparing PainterlyMesh core build", resetTimer, 50.0);
                    token.ThrowIfCancellationRequested();

                    currentStage = "Kernel Start: Create Context";
                    PostResetStatus(statusUpdate, "Creating PainterlyCompute context", resetTimer, 54.0);

                    stageTimer.Stop(); AppendResetTiming(resetSummary, "Spatial Hash + Setup", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("Spatial Hash + Setup", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("PainterlyMesh.Reset", "Spatial Hash + Setup: " + stageTimer.ElapsedMilliseconds + "ms");

                    // The accelerator is requested again if the early attempt was skipped or
                    // failed. A failure here is not caught locally and aborts the constructor.
                    if (resetAccelerator == null && _lastContext != null)
                        resetAccelerator = _lastContext.GetAccelerator();
                    stageTimer.Restart();
                    // This is recorded before joining, so the log can show whether the background
                    // work had already finished.
                    bool gpuWarmupCompleted = resetGpuWarmupTask != null && resetGpuWarmupTask.IsCompleted;
                    if (resetGpuWarmupTask != null)
                    {
                        try
                        {
                            // GetResult blocks until the warmup ends and rethrows its original
                            // exception. Any warmup failure falls back to building
                            // PainterlyCompute synchronously on the same accelerator.
                            resetGpuWarmup = resetGpuWarmupTask.GetAwaiter().GetResult();
                            pCompute = resetGpuWarmup.Compute;
                            ResetDebugLog.Write("RESET.GPUWarmup", "Background GPU warmup joined | CompletedBeforeJoin=" + gpuWarmupCompleted + " | WaitMs=" + stageTimer.ElapsedMilliseconds + " | ComputeInitMs=" + resetGpuWarmup.ComputeInitMs + " | RuntimeKernelBundleMs=" + resetGpuWarmup.RuntimeKernelBundleMs + " | TotalMs=" + resetGpuWarmup.TotalMs + " | RuntimeKernelReuse=" + resetGpuWarmup.RuntimeKernelReuse);
                        }
                        catch (Exception warmupEx)
                        {
                            ResetDebugLog.Write("RESET.GPUWarmup", "Background GPU warmup failed: " + warmupEx.Message + " | falling back to synchronous initialization.");

                            pCompute = new PainterlyCompute(resetAccelerator);
                            resetGpuWarmup = null;
                        }
                    }
                    else
                    {
                        pCompute = new PainterlyCompute(resetAccelerator);
                    }
                    stageTimer.Stop(); AppendResetTiming(resetSummary, "PainterlyCompute Init", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("PainterlyCompute Init", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("PainterlyMesh.Reset", "PainterlyCompute Init: " + stageTimer.ElapsedMilliseconds + "ms");
                    PostResetStatus(statusUpdate, "Building PainterlyMesh from selected reset authority mesh", resetTimer, 58.0);
                    // The connected-vertex tables from the FAM build are held here and passed to
                    // one-ring kernel prep later, so that stage does not recompute them.
                    int[,] famConnectedVerticesHandoff = null;
                    int[] famConnectedVertexCountsHandoff = null;
                    stageTimer.Restart();
                    try
                    {
                        // The runtime is null whenever the FAM stage block failed. The FAM-native
                        // build is the only way to get a PainterlyMesh here, so a missing runtime
                        // is fatal.
                        if (LatestFaceAdjacencyRuntime == null)
                            throw new InvalidOperationException("FaceAdjacency runtime is unavailable for the FAM-native simulation build.");

                        FaceAdjacencyRuntimeSimulationBuildResult? famRuntimeSimulationBuildResult = null;
                        // The value 25 is passed to the builder unchanged. Its progress callbacks
                        // are routed into AppendMeshConstructionStatus so the status line tracks
                        // sub-stages.
                        famRuntimeSimulationBuildResult = FaceAdjacencyRuntimeSimulationBuilder.BuildRuntimeMesh(
                            LatestFaceAdjacencyRuntime,
                            resetAuthorityMesh,
                            resetAccelerator,
                            25,
                            (progress, stageStatus) => AppendMeshConstructionStatus(statusUpdate, resetTimer, progress, stageStatus));
                        // A null build result leaves painterlyMesh null. The validation block
                        // below turns that into an exception.
                        pCompute.painterlyMesh = famRuntimeSimulationBuildResult?.RuntimeMesh;
                        famConnectedVerticesHandoff = famRuntimeSimulationBuildResult?.ConnectedVertices;
                        famConnectedVertexCountsHandoff = famRuntimeSimulationBuildResult?.ConnectedVertexCounts;
                        LatestFaceAdjacencyLegacyQuarantineReport = null;
                        if (famRuntimeSimulationBuildResult?.Report != null)
                        {
                            ResetDebugLog.Write("FAM.RuntimeSim", "FaceAdjacency runtime simulation build | Success=" + famRuntimeSimulationBuildResult.Report.Success + " | Source=" + famRuntimeSimulationBuildResult.Report.Source + " | V=" + famRuntimeSimulationBuildResult.Report.VertexCount + " | F=" + famRuntimeSimulationBuildResult.Report.FaceCount + " | HE=" + famRuntimeSimulationBuildResult.Report.HalfEdgeCount + " | UniqueEdges=" + famRuntimeSimulationBuildResult.Report.UniqueEdgeCount + " | BoundaryEdges=" + famRuntimeSimulationBuildResult.Report.BoundaryEdgeCount + " | InteriorEdges=" + famRuntimeSimulationBuildResult.Report.InteriorEdgeCount + " | ConnectedCols=" + famRuntimeSimulationBuildResult.Report.ConnectedCols + " | ConnectedFaceCols=" + famRuntimeSimulationBuildResult.Report.ConnectedFaceCols + " | MaxNeighborCount=" + famRuntimeSimulationBuildResult.Report.MaxNeighborCount + " | MaxIncidentFaceCount=" + famRuntimeSimulationBuildResult.Report.MaxIncidentFaceCount + " | BorderSource=" + (string.IsNullOrWhiteSpace(famRuntimeSimulationBuildResult.Report.BorderDistanceSource) ? "Unknown" : famRuntimeSimulationBuildResult.Report.BorderDistanceSource) + " | BorderWaitMs=" + famRuntimeSimulationBuildResult.Report.BorderDistanceWaitMs + " | DominantStage=" + famRuntimeSimulationBuildResult.Report.DominantStage + " | DominantStageMs=" + famRuntimeSimulationBuildResult.Report.DominantStageMs + " | RuntimeOwnedByFAM=" + famRuntimeSimulationBuildResult.Report.RuntimeOwnedByFAM + " | Reason=" + famRuntimeSimulationBuildResult.Report.Reason);
                            foreach (string famRuntimeSimulationBuildMessage in famRuntimeSimulationBuildResult.Report.Messages)
                                ResetDebugLog.Write("FAM.RuntimeSim", "  -> " + famRuntimeSimulationBuildMessage);
                        }
                    }
                    catch (Exception buildEx)
                    {
                        // The failed build is timed and eM/error are set before rethrowing. The
                        // outer catch then sets eM again with the stage-prefixed message, which
                        // replaces this one.
                        stageTimer.Stop();
                        AppendResetTiming(resetSummary, "FAM Runtime Simulation Build (failed)", stageTimer.ElapsedMilliseconds);
                        resetTimings.Add(new KeyValuePair<string, long>("FAM Runtime Simulation Build (failed)", stageTimer.ElapsedMilliseconds));
                        error = true;
                        eM = "PainterlyMesh reset build failed: " + buildEx.Message;
                        throw;
                    }
                    stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Runtime Simulation Build", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Runtime Simulation Build", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.RuntimeSim", "Runtime simulation build completed in " + stageTimer.ElapsedMilliseconds + "ms");

                    PostResetStatus(statusUpdate, "Validating PainterlyMesh core buffers", resetTimer, 80.0);
                    // Three checks guard the handoff: the mesh exists, its vertex buffers exist,
                    // and the vertex count equals mV. For example, 10000 authority vertices
                    // against 9998 PainterlyMesh vertices throws with both counts in the message.
                    if (pCompute.painterlyMesh == null)
                        throw new InvalidOperationException("PainterlyMesh reset build returned null.");
                    if (pCompute.painterlyMesh.Vertices == null || pCompute.painterlyMesh.Vertices.hostVertices == null)
                        throw new InvalidOperationException("PainterlyMesh reset build returned null vertex buffers.");
                    if (pCompute.painterlyMesh.Vertices.hostVertices.Length != mV)
                        throw new InvalidOperationException($"PainterlyMesh reset vertex count mismatch (Mesh={mV}, PainterlyMesh={pCompute.painterlyMesh.Vertices.hostVertices.Length}).");

                    RuntimePainterlyMesh = pCompute.painterlyMesh;
                    // Reference equality tells whether the authority mesh was the FAM export mesh,
                    // which the authority report takes as input.
                    runtimeTrianglesFromExport = resetAuthorityMesh == LatestFaceAdjacencyExportMesh;
                    try
                    {
                        // Parity runs only in Full mode and only against a successful build mesh.
                        // Both skip paths clear the report so a stale one is not kept.
                        if (!runReadOnlyParity)
                        {
                            LatestFaceAdjacencyReadOnlyParityReport = null;
                            ResetDebugLog.Write("FAM.Parity", "Read-only parity skipped in " + resetValidationMode + " reset mode.");
                        }
                        else if (LatestFaceAdjacencyBuildResult != null && LatestFaceAdjacencyBuildResult.Success && LatestFaceAdjacencyBuildResult.Mesh != null)
                        {
                            PostResetStatus(statusUpdate, "Comparing FaceAdjacencyMesh read-only parity", resetTimer, 80.5, "Normals + boundary parity", "FAM runtime already authoritative");
                            { stageTimer.Restart(); LatestFaceAdjacencyReadOnlyParityReport = FaceAdjacencyReadOnlyParity.Compare(
                                LatestFaceAdjacencyBuildResult.Mesh,
                                RuntimePainterlyMesh); stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM ReadOnly Parity", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM ReadOnly Parity", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.Parity", "Read-only parity completed in " + stageTimer.ElapsedMilliseconds + "ms"); }
                            ResetDebugLog.WriteFaceAdjacencyParitySummary("FAM.Parity", "Read-only parity", LatestFaceAdjacencyReadOnlyParityReport);
                        }
                        else
                        {
                            LatestFaceAdjacencyReadOnlyParityReport = null;
                            ResetDebugLog.Write("FAM.Parity", "Read-only parity skipped because the verification build did not succeed.");
                        }
                    }
                    catch (Exception parityEx)
                    {
                        stageTimer.Stop();
                        AppendResetTiming(resetSummary, "FAM ReadOnly Parity (failed)", stageTimer.ElapsedMilliseconds);
                        resetTimings.Add(new KeyValuePair<string, long>("FAM ReadOnly Parity (failed)", stageTimer.ElapsedMilliseconds));
                        LatestFaceAdjacencyReadOnlyParityReport = null;
                        ResetDebugLog.Write("FAM.Parity", "Read-only parity failed after " + stageTimer.ElapsedMilliseconds + "ms | " + parityEx.Message);
                    }

                    // Edge topology sources are tried in this order: the cached cutover, the
                    // background task, a synchronous build from the runtime, and then a mesh
                    // fallback. The constructor throws if none ends with ReadyForReadOnlyCutover.
                    bool edgeReadOnlyCutoverReady = false;
                    string edgeReadOnlySource = "LegacyMeshFallback";
                    string legacyProxyReason = "FAM edge cutover not attempted yet; mesh fallback not attempted.";
                    LatestFaceAdjacencyEdgeCutoverReport = null;
                    if (LatestFaceAdjacencyStaticOwnershipReport != null &&
                        LatestFaceAdjacencyStaticOwnershipReport.ReadyForStaticOwnership &&
                        LatestFaceAdjacencyExportMesh != null &&
                        LatestFaceAdjacencyExportMesh.IsValid)
                    {
                        try
                        {
                            // On a cache hit, aFT, topoFaces, topoVerts and _SharpEdges are
                            // assigned even before readiness is known. If the parity check fails,
                            // the mesh fallback overwrites them only when it succeeds itself.
                            if (reusedEdgeCutover != null)
                            {
                                // Parity compares the cached report with the live face count and
                                // HalfEdgeCount/2 as the edge count. For example, 3000 half-edges
                                // give 1500 edges.
                                LatestFaceAdjacencyEdgeCutoverReport = FaceAdjacencyEdgeCutover.ApplyRuntimeParity(
                                    reusedEdgeCutover.Report,
                                    RuntimePainterlyMesh.FaceCount,
                                    RuntimePainterlyMesh.HalfEdgeCount / 2,
                                    "Reset cache edge cutover did not match the live PainterlyMesh face/edge counts; attempting mesh-based read-only fallback.");
                                aFT = reusedEdgeCutover.AdjacentFaces;
                                topoFaces = reusedEdgeCutover.TopoFaces;
                                topoVerts = reusedEdgeCutover.TopoVerts;
                                _SharpEdges = reusedEdgeCutover.SharpEdges;
                                edgeReadOnlyCutoverReady = LatestFaceAdjacencyEdgeCutoverReport.ReadyForReadOnlyCutover;
                                edgeReadOnlySource = edgeReadOnlyCutoverReady && LatestFaceAdjacencyEdgeCutoverReport != null
                                    ? LatestFaceAdjacencyEdgeCutoverReport.Source
                                    : edgeReadOnlySource;
                                legacyProxyReason = LatestFaceAdjacencyEdgeCutoverReport.Reason;
                                edgeCacheHit = true;
                                AppendResetTiming(resetSummary, "FAM Edge Cutover (reused)", 0L);
                                resetTimings.Add(new KeyValuePair<string, long>("FAM Edge Cutover (reused)", 0L));
                                ResetDebugLog.Write("FAM.Edge", "Reset read-only helper cutover reused from reset cache.");
                                ResetDebugLog.WriteFaceAdjacencyEdgeCutoverSummary("FAM.Edge", "FaceAdjacencyMesh edge cutover", LatestFaceAdjacencyEdgeCutoverReport);
                            }
                            else
                            {
                                PostResetStatus(statusUpdate, "Building edge topology from FaceAdjacency runtime", resetTimer, 81.0, "Reset read-only helper cutover", "FAM edge cache miss");
                                AdjacentFaceTopology adjacentFaces = default;
                                int[,] topoFacesPrepared = null;
                                int[,] topoVertsPrepared = null;
                                Line[] sharpEdgesPrepared = null;
                                bool usedWarmEdgeCutover = false;

                                // The background task is joined only on a cache miss. If it threw,
                                // GetResult rethrows into the catch below, and that sends control
                                // to the mesh fallback.
                                if (resetEdgeCutoverWarmupTask != null)
                                {
                                    stageTimer.Restart();
                                    bool edgeWarmupCompletedBeforeJoin = resetEdgeCutoverWarmupTask.IsCompleted;
                                    resetEdgeCutoverWarmup = resetEdgeCutoverWarmupTask.GetAwaiter().GetResult();
                                    stageTimer.Stop();
                                    usedWarmEdgeCutover = resetEdgeCutoverWarmup != null;

                                    AppendResetTiming(resetSummary, "FAM Edge Cutover", stageTimer.ElapsedMilliseconds);
                                    resetTimings.Add(new KeyValuePair<string, long>("FAM Edge Cutover", stageTimer.ElapsedMilliseconds));
                                    ResetDebugLog.Write("RESET.EdgeWarmup", "Background edge cutover joined | CompletedBeforeJoin=" + edgeWarmupCompletedBeforeJoin + " | WaitMs=" + stageTimer.ElapsedMilliseconds + " | Source=" + (resetEdgeCutoverWarmup?.Report?.Source ?? "Unknown") + " | InputPrepMs=" + (resetEdgeCutoverWarmup?.InputPrepMs ?? 0L) + " | BuildMs=" + (resetEdgeCutoverWarmup?.Report?.TotalBuildMs ?? 0L) + " | TotalMs=" + (resetEdgeCutoverWarmup?.TotalMs ?? 0L));

                                    // The warm results are held in locals. They are applied to the
                                    // fields only if the parity-checked report is ready.
                                    if (resetEdgeCutoverWarmup != null)
                                    {
                                        LatestFaceAdjacencyEdgeCutoverReport = FaceAdjacencyEdgeCutover.ApplyRuntimeParity(
                                            resetEdgeCutoverWarmup.Report,
                                            RuntimePainterlyMesh.FaceCount,
                                            RuntimePainterlyMesh.HalfEdgeCount / 2,
                                            "Background FAM runtime edge cutover did not match the live PainterlyMesh face/edge counts; attempting mesh-based read-only fallback.");
                                        adjacentFaces = resetEdgeCutoverWarmup.AdjacentFaces;
                                        topoFacesPrepared = resetEdgeCutoverWarmup.TopoFaces;
                                        topoVertsPrepared = resetEdgeCutoverWarmup.TopoVerts;
                                        sharpEdgesPrepared = resetEdgeCutoverWarmup.SharpEdges;
                                        ResetDebugLog.WriteFaceAdjacencyEdgeCutoverSummary("FAM.Edge", "FaceAdjacencyMesh edge cutover", LatestFaceAdjacencyEdgeCutoverReport);
                                    }
                                }

                                // When no warm result exists, the cutover is built synchronously
                                // from the runtime. It uses the projected edge count if positive,
                                // otherwise half the live half-edge count, and is then
                                // parity-checked the same way.
                                if (!usedWarmEdgeCutover)
                                {
                                    stageTimer.Restart(); LatestFaceAdjacencyEdgeCutoverReport = FaceAdjacencyEdgeCutover.PrepareFromRuntime(
                                        LatestFaceAdjacencyRuntime,
                                        rad,
                                        LatestFaceAdjacencyRuntime != null ? LatestFaceAdjacencyRuntime.FaceCount : RuntimePainterlyMesh.FaceCount,
                                        LatestFaceAdjacencyBuildResult != null && LatestFaceAdjacencyBuildResult.ProjectedRuntimeEdgeCount > 0
                                            ? LatestFaceAdjacencyBuildResult.ProjectedRuntimeEdgeCount
                                            : RuntimePainterlyMesh.HalfEdgeCount / 2,
                                        out adjacentFaces,
                                        out topoFacesPrepared,
                                        out topoVertsPrepared,
                                        out sharpEdgesPrepared,
                                        "FAMRuntime",
                                        "Constructed reset-time edge topology, adjacent faces, and sharp-edge preview directly from FaceAdjacency runtime data.");
                                    LatestFaceAdjacencyEdgeCutoverReport = FaceAdjacencyEdgeCutover.ApplyRuntimeParity(
                                        LatestFaceAdjacencyEdgeCutoverReport,
                                        RuntimePainterlyMesh.FaceCount,
                                        RuntimePainterlyMesh.HalfEdgeCount / 2,
                                        "FAM runtime edge cutover did not match the live PainterlyMesh face/edge counts; attempting mesh-based read-only fallback.");
                                    stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Edge Cutover", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Edge Cutover", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.Edge", "Reset read-only helper cutover prepared in " + stageTimer.ElapsedMilliseconds + "ms");
                                    ResetDebugLog.WriteFaceAdjacencyEdgeCutoverSummary("FAM.Edge", "FaceAdjacencyMesh edge cutover", LatestFaceAdjacencyEdgeCutoverReport);
                                }
                                // Only a ready report moves the prepared arrays into the fields
                                // and into the edge cache, keyed by the edge key computed earlier.
                                if (LatestFaceAdjacencyEdgeCutoverReport != null &&
                                    LatestFaceAdjacencyEdgeCutoverReport.ReadyForReadOnlyCutover)
                                {
                                    aFT = adjacentFaces;
                                    topoFaces = topoFacesPrepared;
                                    topoVerts = topoVertsPrepared;
                                    _SharpEdges = sharpEdgesPrepared;
                                    edgeReadOnlyCutoverReady = true;
                                    edgeReadOnlySource = LatestFaceAdjacencyEdgeCutoverReport.Source;
                                    legacyProxyReason = LatestFaceAdjacencyEdgeCutoverReport.Reason;
                                    if (allowResetBuildReuse)
                                    {
                                        lock (s_resetReuseLock)
                                        {
                                            if (s_resetReuseCache == null)
                                                s_resetReuseCache = new ResetReuseCache();

                                            s_resetReuseCache.EdgeCutover = new CachedEdgeCutoverArtifacts
                                            {
                                                Key = edgeCacheKey,
                                                Report = LatestFaceAdjacencyEdgeCutoverReport,
                                                AdjacentFaces = adjacentFaces,
                                                TopoFaces = topoFacesPrepared,
                                                TopoVerts = topoVertsPrepared,
                                                SharpEdges = sharpEdgesPrepared
                                            };
                                        }
                                    }
                                }
                                else
                                {
                                    // A non-ready report leaves the fields untouched, and its
                                    // reason is carried into the mesh fallback.
                                    legacyProxyReason = LatestFaceAdjacencyEdgeCutoverReport != null
                                        ? LatestFaceAdjacencyEdgeCutoverReport.Reason
                                        : "FAM edge cutover returned no report; attempting mesh-based read-only fallback.";
                                }
                            }
                        }
                        catch (Exception edgeEx)
                        {
                            // Any failure on the FAM edge paths clears the report and falls
                            // through to the mesh fallback instead of aborting.
                            stageTimer.Stop();
                            AppendResetTiming(resetSummary, "FAM Edge Cutover (failed)", stageTimer.ElapsedMilliseconds);
                            resetTimings.Add(new KeyValuePair<string, long>("FAM Edge Cutover (failed)", stageTimer.ElapsedMilliseconds));
                            LatestFaceAdjacencyEdgeCutoverReport = null;
                            legacyProxyReason = "FAM edge cutover failed: " + edgeEx.Message + " | Attempting mesh-based read-only fallback.";
                            ResetDebugLog.Write("FAM.Edge", legacyProxyReason);
                        }
                    }
                    else
                    {
                        legacyProxyReason = "FAM static ownership not ready; attempting mesh-based read-only fallback.";
                        ResetDebugLog.Write("FAM.Edge", legacyProxyReason);
                    }

                    // The fallback builds edge topology from the authority mesh and checks it
                    // against the live PainterlyMesh counts. Its results are adopted only if the
                    // report is ready.
                    if (!edgeReadOnlyCutoverReady)
                    {
                        try
                        {
                            PostResetStatus(statusUpdate, "Building edge topology from cleaned mesh fallback", resetTimer, 82.0, "Reset read-only helper fallback", "Half-edge fallback reserved as last resort");
                            AdjacentFaceTopology fallbackAdjacentFaces;
                            int[,] fallbackTopoFaces;
                            int[,] fallbackTopoVerts;
                            Line[] fallbackSharpEdges;
                            { stageTimer.Restart(); LatestFaceAdjacencyEdgeCutoverReport = FaceAdjacencyEdgeCutover.PrepareFromMesh(
                                resetAuthorityMesh,
                                rad,
                                RuntimePainterlyMesh.FaceCount,
                                RuntimePainterlyMesh.HalfEdgeCount / 2,
                                out fallbackAdjacentFaces,
                                out fallbackTopoFaces,
                                out fallbackTopoVerts,
                                out fallbackSharpEdges,
                                "MeshFallback",
                                "Constructed reset-time edge topology, adjacent faces, and sharp-edge preview from cleaned mesh fallback. No half-edge dependency was required.");
                            LatestFaceAdjacencyEdgeCutoverReport = FaceAdjacencyEdgeCutover.ApplyRuntimeParity(
                                LatestFaceAdjacencyEdgeCutoverReport,
                                RuntimePainterlyMesh.FaceCount,
                                RuntimePainterlyMesh.HalfEdgeCount / 2,
                                "Mesh-based read-only helper fallback did not match the live PainterlyMesh face/edge counts; the legacy half-edge last-resort helper path is deleted in Patch N."); stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Edge Mesh Fallback", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Edge Mesh Fallback", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.Edge", "Mesh-based read-only helper fallback prepared in " + stageTimer.ElapsedMilliseconds + "ms"); }
                            ResetDebugLog.WriteFaceAdjacencyEdgeCutoverSummary("FAM.Edge", "FaceAdjacencyMesh edge cutover fallback", LatestFaceAdjacencyEdgeCutoverReport);

                            if (LatestFaceAdjacencyEdgeCutoverReport != null &&
                                LatestFaceAdjacencyEdgeCutoverReport.ReadyForReadOnlyCutover)
                            {
                                aFT = fallbackAdjacentFaces;
                                topoFaces = fallbackTopoFaces;
                                topoVerts = fallbackTopoVerts;
                                _SharpEdges = fallbackSharpEdges;
                                edgeReadOnlyCutoverReady = true;
                                edgeReadOnlySource = "MeshFallback";
                                legacyProxyReason = LatestFaceAdjacencyEdgeCutoverReport.Reason;
                            }
                            else
                            {
                                legacyProxyReason = LatestFaceAdjacencyEdgeCutoverReport != null
                                    ? "Mesh-based read-only helper fallback validation did not pass; the legacy half-edge last-resort helper path is deleted in Patch N."
                                    : "Mesh-based read-only helper fallback returned no report; the legacy half-edge last-resort helper path is deleted in Patch N.";
                                ResetDebugLog.Write("FAM.Edge", legacyProxyReason);
                            }
                        }
                        catch (Exception proxyEx)
                        {
                            stageTimer.Stop();
                            AppendResetTiming(resetSummary, "FAM Edge Mesh Fallback (failed)", stageTimer.ElapsedMilliseconds);
                            resetTimings.Add(new KeyValuePair<string, long>("FAM Edge Mesh Fallback (failed)", stageTimer.ElapsedMilliseconds));
                            legacyProxyReason = "Mesh-based read-only helper fallback failed: " + proxyEx.Message + " | The legacy half-edge last-resort helper path is deleted in Patch N.";
                            ResetDebugLog.Write("FAM.Edge", legacyProxyReason);
                        }
                    }

                    // Reset-time topology helper projection ends on FAM-owned or
                    // read-only mesh-derived facts, never on half-edge fallback reconstruction.
                    bool legacyProxyConstructed = true;
                    // If no path produced a ready edge cutover, construction stops here. The outer
                    // catch reports it with the current stage label.
                    if (!edgeReadOnlyCutoverReady)
                    {
                        throw new InvalidOperationException("FaceAdjacency read-only helper cutover failed after FAM-owned runtime/export attempts plus mesh fallback. The legacy half-edge last-resort helper path was deleted in Patch N.");
                    }
                    // The log names the source that was adopted and the sizes of the edge and
                    // sharp-line arrays, using 0 when either is null.
                    if (edgeReadOnlySource == "FAMRuntime")
                        ResetDebugLog.Write("PainterlyMesh.Reset", $"Reset face adjacency / edge topology / sharp edges sourced directly from FaceAdjacency runtime: edges={(topoFaces?.GetLength(0) ?? 0)} | lines={(_SharpEdges?.Length ?? 0)}");
                    else if (edgeReadOnlySource == "FAMExportMesh")
                        ResetDebugLog.Write("PainterlyMesh.Reset", $"Reset face adjacency / edge topology / sharp edges sourced from FaceAdjacency export mesh: edges={(topoFaces?.GetLength(0) ?? 0)} | lines={(_SharpEdges?.Length ?? 0)}");
                    else if (edgeReadOnlySource == "MeshFallback")
                        ResetDebugLog.Write("PainterlyMesh.Reset", $"Reset face adjacency / edge topology / sharp edges sourced from cleaned mesh fallback: edges={(topoFaces?.GetLength(0) ?? 0)} | lines={(_SharpEdges?.Length ?? 0)}");

                    // The probe is cleared first, so a skipped probe never leaves an earlier
                    // reset's report in place.
                    LatestFaceAdjacencySimulationProbeReport = null;
                    // The sample count is min(512, max(64, VertexCount/512)). For example, 10000
                    // vertices give 64, 100000 give 195, and 1000000 give 512.
                    if (runSimulationProbe && LatestFaceAdjacencyRuntime != null && RuntimePainterlyMesh != null)
                    {
                        try
                        {
                            PostResetStatus(statusUpdate, "Comparing FaceAdjacency simulation-behaviour parity", resetTimer, 83.5, "Sampled Laplacian probe", "FAM runtime already authoritative");
                            { stageTimer.Restart(); LatestFaceAdjacencySimulationProbeReport = FaceAdjacencySimulationProbe.ProbeVertexLaplacianParity(
                                LatestFaceAdjacencyRuntime,
                                RuntimePainterlyMesh,
                                Math.Min(512, Math.Max(64, RuntimePainterlyMesh.VertexCount / 512))); stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Simulation Probe", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Simulation Probe", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.Sim", "Simulation-behaviour probe completed in " + stageTimer.ElapsedMilliseconds + "ms"); }
                            ResetDebugLog.WriteFaceAdjacencySimulationProbeSummary("FAM.Sim", "FaceAdjacencyMesh simulation behavior probe", LatestFaceAdjacencySimulationProbeReport);
                        }
                        catch (Exception simEx)
                        {
                            stageTimer.Stop();
                            AppendResetTiming(resetSummary, "FAM Simulation Probe (failed)", stageTimer.ElapsedMilliseconds);
                            resetTimings.Add(new KeyValuePair<string, long>("FAM Simulation Probe (failed)", stageTimer.ElapsedMilliseconds));
                            LatestFaceAdjacencySimulationProbeReport = null;
                            ResetDebugLog.Write("FAM.Sim", "Simulation-behaviour probe failed after " + stageTimer.ElapsedMilliseconds + "ms | " + simEx.Message);
                        }
                    }
                    else
                    {
                        if (!runSimulationProbe)
                            ResetDebugLog.Write("FAM.Sim", "Simulation-behaviour probe skipped in " + resetValidationMode + " reset mode.");
                        else
                            ResetDebugLog.Write("FAM.Sim", "Simulation-behaviour probe skipped because the FAM runtime or live runtime was unavailable.");
                    }

                    LatestFaceAdjacencyKernelPrepReport = null;
                    LatestFaceAdjacencyKernelCutoverReport = null;
                    // When the probe is disabled (Production), the cutover is requested whenever
                    // both runtimes exist. Otherwise it also needs BehaviorParityReady from the
                    // probe.
                    bool kernelCutoverRequested = (!runSimulationProbe ||
                                                   (LatestFaceAdjacencySimulationProbeReport != null &&
                                                    LatestFaceAdjacencySimulationProbeReport.BehaviorParityReady)) &&
                                                  RuntimePainterlyMesh != null &&
                                                  LatestFaceAdjacencyRuntime != null;
                    string kernelFallbackReason = "ProcessUserInput, ProcessVectors, CalculateCurvature";
                    string kernelCutoverSkipReason = string.Empty;
                    if (LatestFaceAdjacencyRuntime != null && RuntimePainterlyMesh != null)
                    {
                        try
                        {
                            // The width of the connected-vertex table is part of the kernel prep
                            // key, so a table of a different width never reuses a cached prep.
                            int cachedColCount = RuntimePainterlyMesh.Vertices?.hostVertexTopology.ConnectedVertices?.GetLength(1) ?? 0;
                            string kernelPrepCacheKey = ComposeKernelPrepCacheKey(resetCacheKey, cachedColCount);
                            CachedKernelPrepArtifacts? reusedKernelPrep = null;
                            if (allowResetBuildReuse)
                            {
                                lock (s_resetReuseLock)
                                {
                                    if (s_resetReuseCache != null &&
                                        s_resetReuseCache.KernelPrep != null &&
                                        string.Equals(s_resetReuseCache.KernelPrep.Key, kernelPrepCacheKey, StringComparison.Ordinal) &&
                                        s_resetReuseCache.KernelPrep.Report != null)
                                    {
                                        reusedKernelPrep = s_resetReuseCache.KernelPrep;
                                    }
                                }
                            }

                            // A reused prep report counts as a hit with 0 ms. The request and
                            // fallback checks below still apply to it.
                            if (reusedKernelPrep != null)
                            {
                                LatestFaceAdjacencyKernelPrepReport = reusedKernelPrep.Report;
                                kernelPrepCacheHit = true;
                                AppendResetTiming(resetSummary, "FAM Kernel Prep (reused)", 0L);
                                resetTimings.Add(new KeyValuePair<string, long>("FAM Kernel Prep (reused)", 0L));
                                ResetDebugLog.Write("FAM.KernelPrep", "One-ring kernel prep reused from reset cache.");
                                ResetDebugLog.WriteFaceAdjacencyKernelPrepSummary("FAM.KernelPrep", "FaceAdjacencyMesh one-ring kernel prep", LatestFaceAdjacencyKernelPrepReport);
                            }
                            else
                            {
                                PostResetStatus(statusUpdate, "Preparing FaceAdjacency one-ring kernel cache", resetTimer, 84.0, "Guarded live one-ring cutover", "FAM kernel cache miss");
                                { stageTimer.Restart(); LatestFaceAdjacencyKernelPrepReport = FaceAdjacencyKernelCutover.PrepareVertexOneRingCache(
                                    LatestFaceAdjacencyRuntime,
                                    RuntimePainterlyMesh,
                                    famConnectedVerticesHandoff,
                                    famConnectedVertexCountsHandoff);
                                stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Kernel Prep", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Kernel Prep", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.KernelPrep", "One-ring kernel prep completed in " + stageTimer.ElapsedMilliseconds + "ms"); }
                                ResetDebugLog.WriteFaceAdjacencyKernelPrepSummary("FAM.KernelPrep", "FaceAdjacencyMesh one-ring kernel prep", LatestFaceAdjacencyKernelPrepReport);
                                // Only a successful prep that needs no fallback is cached.
                                if (allowResetBuildReuse &&
                                    LatestFaceAdjacencyKernelPrepReport != null &&
                                    LatestFaceAdjacencyKernelPrepReport.Success &&
                                    !LatestFaceAdjacencyKernelPrepReport.FallbackRequired)
                                {
                                    lock (s_resetReuseLock)
                                    {
                                        if (s_resetReuseCache == null)
                                            s_resetReuseCache = new ResetReuseCache();

                                        s_resetReuseCache.KernelPrep = new CachedKernelPrepArtifacts
                                        {
                                            Key = kernelPrepCacheKey,
                                            Report = LatestFaceAdjacencyKernelPrepReport
                                        };
                                    }
                                }
                            }
                        }
                        catch (Exception kernelPrepEx)
                        {
                            // A prep failure also cancels the cutover request and records why.
                            stageTimer.Stop();
                            AppendResetTiming(resetSummary, "FAM Kernel Prep (failed)", stageTimer.ElapsedMilliseconds);
                            resetTimings.Add(new KeyValuePair<string, long>("FAM Kernel Prep (failed)", stageTimer.ElapsedMilliseconds));
                            LatestFaceAdjacencyKernelPrepReport = null;
                            kernelCutoverRequested = false;
                            kernelCutoverSkipReason = "FAM one-ring kernel prep failed: " + kernelPrepEx.Message;
                            ResetDebugLog.Write("FAM.KernelPrep", kernelCutoverSkipReason);
                        }
                    }
                    else
                    {
                        kernelCutoverRequested = false;
                        kernelCutoverSkipReason = "FAM one-ring kernel prep skipped because the FAM runtime or legacy runtime was unavailable.";
                        ResetDebugLog.Write("FAM.KernelPrep", kernelCutoverSkipReason);
                    }

                    // A prep report that is not successful, or that asks for a fallback, withdraws
                    // the request. The report's own fallback reason is used when it has one.
                    if (kernelCutoverRequested && LatestFaceAdjacencyKernelPrepReport != null)
                    {
                        if (!LatestFaceAdjacencyKernelPrepReport.Success)
                        {
                            kernelCutoverRequested = false;
                            kernelCutoverSkipReason = "FAM one-ring kernel prep did not complete successfully.";
                        }
                        else if (LatestFaceAdjacencyKernelPrepReport.FallbackRequired)
                        {
                            kernelCutoverRequested = false;
                            kernelCutoverSkipReason = !string.IsNullOrWhiteSpace(LatestFaceAdjacencyKernelPrepReport.RecommendedFallbackReason)
                                ? LatestFaceAdjacencyKernelPrepReport.RecommendedFallbackReason
                                : "FAM one-ring kernel prep requested guarded fallback.";
                        }
                    }
                    else if (string.IsNullOrWhiteSpace(kernelCutoverSkipReason))
                    {
                        kernelCutoverSkipReason = runSimulationProbe
                            ? "FAM one-ring kernel cutover skipped because simulation parity was not ready."
                            : "FAM one-ring kernel cutover skipped because the FAM runtime or live runtime was unavailable.";
                    }

                    try
                    {
                        // Activation is called whether or not the cutover was requested; the flag
                        // and both reasons are passed through. The report's Activated flag then
                        // decides which source the log names for connected-vertex topology.
                        PostResetStatus(statusUpdate, "Applying FaceAdjacency one-ring kernel cutover", resetTimer, 84.5, "Guarded live one-ring cutover", kernelCutoverRequested ? "Switching connected-vertex tables to FAM runtime" : "Legacy connected-vertex tables retained");
                        { stageTimer.Restart(); LatestFaceAdjacencyKernelCutoverReport = FaceAdjacencyKernelCutover.ActivateVertexOneRingCache(
                            RuntimePainterlyMesh,
                            LatestFaceAdjacencyKernelPrepReport,
                            _lastContext != null ? _lastContext.GetAccelerator() : null,
                            kernelCutoverRequested,
                            kernelFallbackReason,
                            kernelCutoverSkipReason);
                        stageTimer.Stop(); AppendResetTiming(resetSummary, "FAM Kernel Cutover", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("FAM Kernel Cutover", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("FAM.KernelCutover", "One-ring kernel cutover prepared in " + stageTimer.ElapsedMilliseconds + "ms"); }
                        ResetDebugLog.WriteFaceAdjacencyKernelCutoverSummary("FAM.KernelCutover", "FaceAdjacencyMesh one-ring kernel cutover", LatestFaceAdjacencyKernelCutoverReport);
                        if (LatestFaceAdjacencyKernelCutoverReport != null &&
                            LatestFaceAdjacencyKernelCutoverReport.Activated)
                        {
                            ResetDebugLog.Write("PainterlyMesh.Reset", $"Runtime connected-vertex topology sourced from FaceAdjacency runtime for one-ring kernels: rows={LatestFaceAdjacencyKernelCutoverReport.ConnectedRows} | cols={LatestFaceAdjacencyKernelCutoverReport.ConnectedCols}");
                        }
                        else
                        {
                            ResetDebugLog.Write("PainterlyMesh.Reset", $"Runtime connected-vertex topology kept on legacy path: {LatestFaceAdjacencyKernelCutoverReport?.FallbackReason ?? kernelCutoverSkipReason}");
                        }
                    }
                    catch (Exception kernelCutoverEx)
                    {
                        // A cutover failure is logged and timed, and the report is cleared.
                        // Construction continues.
                        stageTimer.Stop();
                        AppendResetTiming(resetSummary, "FAM Kernel Cutover (failed)", stageTimer.ElapsedMilliseconds);
                        resetTimings.Add(new KeyValuePair<string, long>("FAM Kernel Cutover (failed)", stageTimer.ElapsedMilliseconds));
                        LatestFaceAdjacencyKernelCutoverReport = null;
                        ResetDebugLog.Write("FAM.KernelCutover", "One-ring kernel cutover failed after " + stageTimer.ElapsedMilliseconds + "ms | " + kernelCutoverEx.Message);
                    }
                    ResetDebugLog.WriteTopologySummary("PainterlyMesh.Reset", "PainterlyMesh topology", RuntimePainterlyMesh.VertexCount, RuntimePainterlyMesh.FaceCount, RuntimePainterlyMesh.HalfEdgeCount, 16, RuntimePainterlyMesh.Vertices?.hostVertexTopology.ConnectedVertices, RuntimePainterlyMesh.Vertices?.hostVertexTopology.Count, RuntimePainterlyMesh.Vertices?.hostNakedVertices, RuntimePainterlyMesh.Vertices?.hostBorderRange);
                    stageTimer.Restart();
                    PostResetStatus(statusUpdate, "Uploading PainterlyMesh runtime buffers", resetTimer, 84.0, "Vertex / face / halfedge sync", "Preparing runtime handles");

                    {
                        // Vertex data is uploaded only when the device buffer is missing or its
                        // length differs from the host vertex array.
                        if (pCompute.painterlyMesh.deviceVerts == null ||
                            pCompute.painterlyMesh.deviceVerts.Length != pCompute.painterlyMesh.Vertices.hostVertices.Length)
                            pCompute.painterlyMesh.updateMeshData(
                                pCompute.painterlyMesh.Vertices.hostVertices,
                                PainterlyBehaviors._lastContext.GetAccelerator());
                    } PostResetStatus(statusUpdate, "Syncing topology and motion-vector buffers", resetTimer, 88.0);

                    {
                        gpuTopology = new VertexTopology();
                        // gpuTopology, gpuVerts, vFT and fV.FaceVerts reference the PainterlyMesh
                        // host buffers directly, so they see whatever those buffers hold.
                        gpuTopology = pCompute.painterlyMesh.Vertices.hostVertexTopology;
                        // The list is cleared and refilled with mV zero vectors so it matches the
                        // vertex count of this mesh.
                        totalWeightedMoves.Clear();
                        totalWeightedMoves.AddRange(new Vector3d[mV]);

                        gpuVerts = pCompute.painterlyMesh.Vertices.hostVertices;
                        // Zero motion vectors, one per vertex, are created and uploaded to the
                        // device below.
                        gpuVecs = new Vector3[mV];

                        vFT = pCompute.painterlyMesh.Vertices.hostVertexFaceTopology;

                        fV = new FaceVertices();
                        fV.FaceVerts = pCompute.painterlyMesh.Faces.hostFaces;
                        fV.FaceCount = RuntimePainterlyMesh.FaceCount;

                        pCompute.painterlyMesh.MotionVectors.updateMotionVectorData(
                            gpuVecs,
                            PainterlyBehaviors._lastContext.GetAccelerator());
                    }

                    stageTimer.Stop(); AppendResetTiming(resetSummary, "PainterlyMesh Core Build", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("PainterlyMesh Core Build", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("PainterlyMesh.Reset", "PainterlyMesh Core Build: " + stageTimer.ElapsedMilliseconds + "ms");
                    stageTimer.Restart();
                    PostResetStatus(statusUpdate, "Checking border distance field cache", resetTimer, 91.0);
                    // The border distance field is rebuilt from the authority mesh if it is
                    // missing or not one value per vertex. Either way it is then validated against
                    // the naked-vertex flags with a 1e-5 tolerance and rebuilt once more if it
                    // fails.
                    if (pCompute.painterlyMesh.Vertices.hostBorderRange == null || pCompute.painterlyMesh.Vertices.hostBorderRange.Length != mV)
                    {
                        PostResetStatus(statusUpdate, "Building border distance field", resetTimer, 92.0);
                        pCompute.painterlyMesh.Vertices.BuildBorderRange(resetAuthorityMesh, PainterlyBehaviors._lastContext.GetAccelerator());
                        borderRangeReady = true;
                    }

                    else
                    {
                        PostResetStatus(statusUpdate, "Reusing cached border distance field", resetTimer, 92.0);
                        borderRangeReady = true;
                    }

                    if (!BorderRangeLooksUsable(
                        pCompute.painterlyMesh.Vertices.hostBorderRange,
                        pCompute.painterlyMesh.Vertices.hostNakedVertices,
                        1e-5f))
                    {
                        ResetDebugLog.Write("PainterlyMesh.Reset", "Cached border distance field failed validation for runtime freeze-border logic. Rebuilding on CPU path.");
                        PostResetStatus(statusUpdate, "Rebuilding border distance field (validation fallback)", resetTimer, 93.0);
                        pCompute.painterlyMesh.Vertices.BuildBorderRange(resetAuthorityMesh, PainterlyBehaviors._lastContext.GetAccelerator());
                        borderRangeReady = true;
                    }

                    PostResetStatus(statusUpdate, "Copying border distance field to host list", resetTimer, 94.0);
                    // A host-side copy of the validated border field is made for the simulation.
                    edgeRange = new List<float>();
                    edgeRange.AddRange(pCompute.painterlyMesh.Vertices.hostBorderRange);

                    stageTimer.Stop(); AppendResetTiming(resetSummary, "Border Range Sync", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("Border Range Sync", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("PainterlyMesh.Reset", "Border Range Sync: " + stageTimer.ElapsedMilliseconds + "ms");

                    stageTimer.Restart();

                    // This second cache log now includes the kernel prep hit flag.
                    ResetDebugLog.Write("RESET.Cache", "FaceAdjacency reset cache | Key=" + resetCacheKey + " | BuildCacheHit=" + buildCacheHit + " | StaticOwnershipCacheHit=" + staticOwnershipCacheHit + " | EdgeCacheHit=" + edgeCacheHit + " | KernelPrepCacheHit=" + kernelPrepCacheHit);

                    // The authority report receives the selection flags collected during the
                    // reset: static ownership readiness (only when FAM was selected), whether the
                    // edge source is FAM-owned, kernel activation, spatial hash, export-triangle
                    // usage, border readiness and the quarantine flags.
                    LatestFaceAdjacencyResetAuthorityReport = FaceAdjacencyResetAuthority.Evaluate(
                        resetAuthorityMesh,
                        famSelectedAsResetAuthority,
                        resetAuthoritySource,
                        famSelectedAsResetAuthority && LatestFaceAdjacencyStaticOwnershipReport != null && LatestFaceAdjacencyStaticOwnershipReport.ReadyForStaticOwnership,
                        IsFamOwnedEdgeCutoverSource(edgeReadOnlySource),
                        LatestFaceAdjacencyKernelCutoverReport != null && LatestFaceAdjacencyKernelCutoverReport.Activated,
                        spatialHashCreated,
                        runtimeTrianglesFromExport,
                        borderRangeReady,
                        LatestFaceAdjacencyLegacyQuarantineReport != null && LatestFaceAdjacencyLegacyQuarantineReport.LegacyRuntimeBuilt,
                        LatestFaceAdjacencyLegacyQuarantineReport != null && LatestFaceAdjacencyLegacyQuarantineReport.HalfEdgeRuntimeBuilt,
                        resetAuthorityReason);
                    // Deletion readiness is computed from the authority, quarantine, kernel prep
                    // and kernel cutover reports. The execution report then combines it with the
                    // edge report.
                    LatestFaceAdjacencyDeletionReadinessReport = FaceAdjacencyDeletionReadiness.Evaluate(
                        LatestFaceAdjacencyResetAuthorityReport,
                        LatestFaceAdjacencyLegacyQuarantineReport,
                        LatestFaceAdjacencyKernelPrepReport,
                        LatestFaceAdjacencyKernelCutoverReport);
                    if (LatestFaceAdjacencyLegacyQuarantineReport != null)
                        LatestFaceAdjacencyLegacyQuarantineReport.ReadyForDeletion = LatestFaceAdjacencyDeletionReadinessReport != null && LatestFaceAdjacencyDeletionReadinessReport.DeletionReady;
                    ResetDebugLog.WriteFaceAdjacencyResetAuthoritySummary("FAM.ResetAuthority", "FaceAdjacencyMesh reset/runtime authority", LatestFaceAdjacencyResetAuthorityReport);
                    ResetDebugLog.WriteFaceAdjacencyDeletionReadinessSummary("FAM.Delete", "FaceAdjacency deletion readiness", LatestFaceAdjacencyDeletionReadinessReport);
                    LatestFaceAdjacencyDeletionExecutionReport = FaceAdjacencyDeletionExecution.Evaluate(
                        LatestFaceAdjacencyDeletionReadinessReport,
                        LatestFaceAdjacencyEdgeCutoverReport,
                        legacyProxyConstructed);
                    ResetDebugLog.WriteFaceAdjacencyDeletionExecutionSummary("FAM.DeleteExec", "FaceAdjacency deletion execution", LatestFaceAdjacencyDeletionExecutionReport);

                    // The solver cell size is a quarter of edgeLength; for example, 2.0 gives 0.5.
                    float evalCell = (float)edgeLength * 0.25f;
                    int overlapIterCount = 6;

                    PostResetStatus(statusUpdate, "Configuring Eulerian sparse solver", resetTimer, 96.0);
                    pCompute.EulerianSparseSolver.InitializeFromVertices(
                        pCompute.painterlyMesh.Vertices.hostVertices,
                        evalCell,
                        overlapIterCount,
                        targetCountPerCell: 0.15f,
                        pressureGain: 6.1f,
                        gradientGain: 25.1f,
                        vertexStrength: 0.75f,
                        blurIterations: 8,
                        activeThreshold: 0.0f,
                        maxBricks: 262144,
                        hashCapacity: 1048576);

                    pCompute.EulerianSparseSolver.Config.maxBricks = 262144;
                    pCompute.EulerianSparseSolver.Config.hashCapacity = 1048576;

                    stageTimer.Stop(); AppendResetTiming(resetSummary, "Eulerian Solver Init", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>("Eulerian Solver Init", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("PainterlyMesh.Reset", "Eulerian Solver Init: " + stageTimer.ElapsedMilliseconds + "ms");
                    currentStage = "Kernel Start: Runtime Kernels";
                    PostResetStatus(statusUpdate, "Preparing runtime kernel bundle", resetTimer, 98.0);
                    stageTimer.Restart();
                    CachedRuntimeKernelArtifacts runtimeKernels = null;
                    bool runtimeKernelsReused;
                    // Kernels from the background warmup are adopted only if they were compiled
                    // for the same accelerator instance. Otherwise AcquireRuntimeKernelArtifacts
                    // supplies them and reports through runtimeKernelsReused whether they came
                    // from its cache.
                    if (resetGpuWarmup?.RuntimeKernels != null &&
                        ReferenceEquals(resetGpuWarmup.RuntimeKernels.Accelerator, resetAccelerator))
                    {
                        runtimeKernels = resetGpuWarmup.RuntimeKernels;
                        runtimeKernelsReused = true;
                        ResetDebugLog.Write("RESET.GPUWarmup", "Runtime kernel bundle adopted from background warmup.");
                    }
                    else
                    {
                        runtimeKernels = AcquireRuntimeKernelArtifacts(resetAccelerator, out runtimeKernelsReused);
                    }
                    kernelCluster = runtimeKernels.KernelCluster;
                    userInputKernels = runtimeKernels.UserInputKernels;
                    curvatureKernel = runtimeKernels.CurvatureKernel;
                    stageTimer.Stop(); AppendResetTiming(resetSummary, runtimeKernelsReused ? "Runtime Kernel Bundle (reused)" : "Runtime Kernel Bundle", stageTimer.ElapsedMilliseconds); resetTimings.Add(new KeyValuePair<string, long>(runtimeKernelsReused ? "Runtime Kernel Bundle (reused)" : "Runtime Kernel Bundle", stageTimer.ElapsedMilliseconds)); ResetDebugLog.Write("PainterlyMesh.Reset", (runtimeKernelsReused ? "Runtime kernel bundle reused: " : "Runtime kernel bundle created: ") + stageTimer.ElapsedMilliseconds + "ms");

                    // The constructor total is added before ranking, so it appears among the top
                    // timings.
                    resetTimings.Add(new KeyValuePair<string, long>("AuroraSimulation Total", resetTimer.ElapsedMilliseconds));
                    if (productionResetMode)
                        ResetDebugLog.WriteMeshSummaryLite("PainterlyMesh.Reset", "Mesh ready for runtime", startingMesh);
                    else
                        ResetDebugLog.WriteMeshSummary("PainterlyMesh.Reset", "Mesh ready for runtime", startingMesh);

                    ResetDebugLog.WriteRankedTimings("PainterlyMesh.Reset", resetTimings, "Top reset timings:");
                    ResetDebugLog.Write("PainterlyMesh.Reset", "AuroraSimulation constructor total: " + resetTimer.ElapsedMilliseconds + "ms");

                    resetTimer.Stop();
                    // The diagnostics text combines the per-stage summary with the input vertex
                    // count mV, the cleaned mesh face count and the runtime half-edge count.
                    _ResetTimer = "\n[Reset Diagnostics]" + resetSummary.ToString() + "\n\n[Reset Counts]" + "\n  -> Input Vertices: " + mV + "\n  -> Input Faces: " + startingMesh.Faces.Count + "\n  -> Runtime HalfEdges: " + RuntimeHalfEdgeCount; PostResetStatus(statusUpdate, "Painterly mesh initialized", resetTimer, 99.8, "Diagnostics recorded", "Ready for solve");
                }
                catch (OperationCanceledException)
                {
                    // Cancellation is logged with the last stage label, posted with progress 0,
                    // and rethrown to the caller.
                    ResetDebugLog.Write("PainterlyMesh.Reset", "Constructor cancelled at stage: " + currentStage + " after " + resetTimer.ElapsedMilliseconds + "ms");
                    statusUpdate?.Invoke(BuildResetStatusMessage(
                        0.0,
                        resetTimer.ElapsedMilliseconds,
                        "Painterly mesh reset cancelled",
                        "Cancellation requested",
                        currentStage));
                    throw;
                }
                catch (Exception e)
                {
                    // eM records the stage label and message. The failure status also carries the
                    // stage before the exception is rethrown.
                    eM = "Error creating AuroraSimulation: \nStage: " + currentStage + "\n" + e.Message;
                    error = true;
                    ResetDebugLog.Write("PainterlyMesh.Reset", "Constructor failed at stage: " + currentStage + " | " + e.Message);
                    statusUpdate?.Invoke(BuildResetStatusMessage(
                        0.0,
                        resetTimer.ElapsedMilliseconds,
                        "Painterly mesh reset failed",
                        "Check VS Debug output",
                        currentStage));

                    throw;
                }

            }

        }

        #endregion
    }
}
