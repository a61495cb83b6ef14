using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;
using ghgl;
using Aurora.Utilities;

namespace Aurora
{
    public partial class PainterlyBehaviors : GLShaderComponentBase
    {
        #region Solve Start

        /// <summary>
        /// Runs first in every solve: outputs the recorded mouse paths (the guide curves of the last reset) once there are any.
        /// </summary>
        private void SolveInstanceHelper(IGH_DataAccess DA, int inputCount)
        {
            if (guideCurves != null)
                DA.SetDataList(1, guideCurves.Select(g => g.curve));
        }

        /// <summary>
        /// Cancels a running reset and starts a new one: the brush event lists start empty, and the AuroraSimulation
        /// is built from a copy of the mesh on a task.
        /// </summary>
        private void CheckAndStartReset(bool reset, Mesh mesh, Mesh dMesh, double mRad, List<Curve> fCurves)
        {
            _resetCancellation?.Cancel();
            var cancellation = new CancellationTokenSource();
            _resetCancellation = cancellation;
            Task previousReset = _resetTask;

            resetComplete = false;
            runReset = true;
            _ResetTimer = string.Empty;
            guideCurves = fCurves.Select(c => new GuideCurve { curve = c, color = System.Drawing.Color.CornflowerBlue, thickness = 2 }).ToList();
            mSampleToProcess = new List<Point3d>();
            vk_Combos = new List<int>();
            frameSpan = new List<int>();
            camDirections = new List<Vector3d>();
            frameCount = 0;
            ClearPrevDepthMouseCache();

            Mesh startingMesh = mesh.DuplicateMesh();
            UpdateStriationScaleFromMesh(startingMesh);
            Stopwatch resetWatch = Stopwatch.StartNew();
            PostResetProgress(0.0, reset ? "Reset requested" : "Loading mesh", resetWatch, force: true);

            _resetTask = Task.Run(() => RunReset(startingMesh, dMesh, previousReset, cancellation.Token, resetWatch));
        }

        private void RunReset(Mesh startingMesh, Mesh attMesh, Task previousReset, CancellationToken token, Stopwatch resetWatch)
        {
            var state = new ResetTimingState { outerStageTimings = new List<KeyValuePair<string, long>>() };
            ResetDebugLog.BeginResetSession();
            try
            {
                // A cancelled reset must leave the shared simulation state before this one builds it.
                try { previousReset?.Wait(); } catch { }
                token.ThrowIfCancellationRequested();

                Stopwatch stageWatch = Stopwatch.StartNew();
                if (_lastContext == null)
                    _lastContext = new PainterlyExpansion.PainterlyGPU.PGPU(0, true);
                RecordOuterStageTiming("GPU Context", stageWatch.ElapsedMilliseconds, ref state);
                PostResetProgress(5.0, "GPU context ready", resetWatch, _lastContext.SelectedBackend, _lastContext.SelectedDeviceName);

                stageWatch.Restart();
                var simulation = new AuroraSimulation(startingMesh, attMesh, token, status =>
                {
                    lock (_resetLock) { _resetStatus = status; }
                    RhinoApp.InvokeOnUiThread(new Action(delegate { Message = status; }));
                });
                state.auroraSimulationWallMs = stageWatch.ElapsedMilliseconds;
                RecordOuterStageTiming("AuroraSimulation Wall", state.auroraSimulationWallMs, ref state);
                token.ThrowIfCancellationRequested();

                stageWatch.Restart();
                AuroraSimulation previous = painterlyMesh;
                // A frame still running on the previous simulation ends before it is disposed.
                try { previous?.frameTask?.Wait(); } catch { }
                painterlyMesh = simulation;
                _gpuDisplayManager.ClearAllDeviceBuffers();
                previous?.pCompute?.Dispose();
                RefreshCpuShadowMeshesFromRuntime();
                RecordOuterStageTiming("Shadow Mesh", stageWatch.ElapsedMilliseconds, ref state);

                SetFinalResetStatus(resetWatch);
                runReset = false;
                resetComplete = true;
                CloseResetLogSession(ref state);
                WriteResetTimingSummary(resetWatch.ElapsedMilliseconds, ref state);
                RhinoApp.InvokeOnUiThread(new Action(delegate { ExpireSolution(true); }));
            }
            catch (OperationCanceledException)
            {
                // A newer reset took over.
            }
            catch (Exception e)
            {
                error = true;
                runReset = false;
                PostResetProgress(0.0, "Reset failed", resetWatch, e.Message, force: true);
            }
            finally
            {
                CloseResetLogSession(ref state);
            }
        }

        /// <summary>
        /// Brush pick for this frame from the viewport's depth cache: sets mouseSample and activeMouse, returns the camera direction.
        /// </summary>
        private Vector3d mousePosition(bool run, Mesh mesh)
        {
            activeMouse = run && mesh != null && _prevDepthMouseValid;
            if (!activeMouse)
                return _latestBrushCamDir;

            mouseSample = _prevDepthMouseSample;
            return _prevDepthMouseDir;
        }

        /// <summary>
        /// Copies vertices and normals of the shadow mesh into the output mesh when both have the same topology.
        /// </summary>
        static bool TryUpdateMeshShadowInPlace(Mesh source, Mesh target)
        {
            if (!MeshTopologyMatches(source, target))
                return false;

            bool copyNormals = source.Normals.Count == source.Vertices.Count;
            for (int i = 0; i < source.Vertices.Count; i++)
            {
                target.Vertices.SetVertex(i, source.Vertices[i]);
                if (copyNormals)
                    target.Normals.SetNormal(i, source.Normals[i]);
            }
            if (!copyNormals)
                target.Normals.ComputeNormals();
            return true;
        }

        // CombineIdentical welds vertices at identical positions only.
        private static double ResolveTopologyWeldTolerance() => RhinoMath.ZeroTolerance;

        static float[] ComputeFaceNormal(float[] v0, float[] v1, float[] v2)
        {
            float ax = v1[0] - v0[0], ay = v1[1] - v0[1], az = v1[2] - v0[2];
            float bx = v2[0] - v0[0], by = v2[1] - v0[1], bz = v2[2] - v0[2];
            float nx = ay * bz - az * by, ny = az * bx - ax * bz, nz = ax * by - ay * bx;
            float length = (float)Math.Sqrt(nx * nx + ny * ny + nz * nz);
            return length > 0f ? new[] { nx / length, ny / length, nz / length } : new[] { 0f, 0f, 0f };
        }

        public partial class AuroraSimulation
        {
            // The runtime mesh build reports 0..1; it fills the reset window between 58% and 80%.
            private static void AppendMeshConstructionStatus(Action<string> statusUpdate, Stopwatch resetTimer, float progress, string stageStatus)
            {
                PostResetStatus(statusUpdate, stageStatus, resetTimer, 58.0 + 22.0 * Math.Max(0f, Math.Min(1f, progress)), "PainterlyMesh core build");
            }
        }

        #endregion
    }
}
