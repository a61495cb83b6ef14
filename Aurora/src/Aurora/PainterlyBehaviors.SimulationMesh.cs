/*
 * Turns mouse samples into GPU sculpting work on a mesh, then copies the resulting vertex and
 * normal data into Rhino meshes. MoveVertices packs brush settings into float arrays and runs the
 * user-input kernel, which returns vertex indices that replace the caller's searchList. It then
 * asks the GPU how many vertices must move, sets the display-sync flags from that count, and, when
 * not painting, runs the motion-vector kernel. ToRhinoMesh builds a new Rhino mesh from host or
 * device buffers, while the UpdateMeshUnsafe overloads write into an existing mesh through raw
 * float pointers. BuildActiveFacesFast and BuildActiveVerticesFast gather index sets in parallel
 * using per-thread lists that are joined at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ghgl;
using ILGPU.Runtime;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;

namespace Aurora
{
    #region Painterly Behaviours
    //Main Custom Control for Backend of Grasshopper Component

    public partial class PainterlyBehaviors : GLShaderComponentBase
    {
        // User Input Handling Component
        public partial class AuroraSimulation
        {
            /// <summary>
            /// Advanced Process User Input on GPU Relating to Mouse and Matrix Transformations
            /// </summary>
            public void MoveVertices(List<Point3d> samples, List<int> searchList, List<int> keys, List<Vector3d> camDir, bool kDown, bool paint, bool enableGPU, double mForce, double borderDist, List<double> rFactor)
            {
                // Runs in three phases: sample the mouse on the GPU to rebuild searchList, count
                // the vertices to move and set the display flags, then compute motion vectors when
                // not painting. timingDiagnostics is reset on each call and collects one line per
                // stage; when verbose diagnostics are on, the builder's text replaces it at the
                // end. GPU failures do not throw out of the method: they set eM and error, and the
                // later phases still run.
                timingDiagnostics = "";
                var preStopwatch = Stopwatch.StartNew();
                // The builder exists only when verbose diagnostics are enabled; otherwise it is
                // null, and the AppendVerbose helpers below are still passed that value.
                var verboseProcessTimer = DiagnosticsVerboseEnabled ? new StringBuilder(1024) : null;
                var processUserInputTotalTimer = DiagStopwatch.StartNew(DiagnosticsVerboseEnabled);
                var stageTimer = DiagStopwatch.StartNew(DiagnosticsVerboseEnabled);
                if (verboseProcessTimer != null)
                {
                    AppendVerboseSectionHeader(verboseProcessTimer, "Process User Input");
                    AppendVerboseSectionLine(verboseProcessTimer, "Samples", samples.Count);
                    AppendVerboseSectionLine(verboseProcessTimer, "Key Count", keys.Count);
                    AppendVerboseSectionLine(verboseProcessTimer, "Keydown", kDown);
                    AppendVerboseSectionLine(verboseProcessTimer, "Paint", paint);
                    AppendVerboseSectionLine(verboseProcessTimer, "GPU Enabled", enableGPU);
                    AppendVerboseSectionLine(verboseProcessTimer, "Incoming SearchList", searchList.Count);
                }
                // iParams is filled by the user-input kernel through its out parameter.
                // runtimeFaces stays empty unless the GPU sampling branch succeeds.
                List<int> iParams = new List<int>();
                var runtimeFaces = new List<int>();

                preStopwatch.Stop();
                stageTimer.Stop();
                timingDiagnostics += "\nPreprocessing Time: " + preStopwatch.ElapsedMilliseconds.ToString() + "ms";
                AppendVerboseSectionTime(verboseProcessTimer, "Setup Buffers", stageTimer.ElapsedMilliseconds);

                // Sampling needs the key to be down and exactly one key per sample. For example, 3
                // samples with 2 keys skips the whole block and leaves searchList as the caller
                // passed it.
                if (kDown == true && samples.Count == keys.Count)
                {
                    // mouseIndices is rebuilt on every sampling pass with one empty list per
                    // sample, so nothing from the previous pass carries over.
                    this.mouseIndices = new List<int>[samples.Count];
                    for (int i = 0; i < samples.Count; i++)
                    {
                        this.mouseIndices[i] = new List<int>();
                    }
                    timingDiagnostics += $"\nGPU Samples Diagnostics: [{RuntimeVertexCount},{samples.Count}]";
                    AppendVerboseSectionLine(verboseProcessTimer, "Runtime Vertex Count", RuntimeVertexCount);
                    AppendVerboseSectionLine(verboseProcessTimer, "Mouse Sample Count", samples.Count);

                    if (enableGPU == true)
                    {
                        try
                        {
                            preStopwatch.Restart();
                            stageTimer.Restart();
                            // Nine-slot parameter block for the user-input kernel. Slots 2 and 6
                            // are 0/1 flags, and slot 8 holds the sample count as a float. Slot 6
                            // is never assigned 0 explicitly; it keeps the zero from array
                            // creation when folding is off.
                            float[] dParams = new float[9];
                            {
                                dParams[0] = (float)mRad; // Mouse Radius
                                dParams[1] = (float)borderDist; // Z Axis Protection Parameter
                                dParams[2] = 0;
                                if (activeEdge == true) { dParams[2] = 1; } // edgeBool
                                dParams[3] = (float)sculptingForce;
                                dParams[4] = (float)pForce;
                                // Slot 5 carries the actual paint force only when mouseForce is
                                // on; otherwise the kernel receives 0.
                                if (mouseForce == true) { dParams[5] = (float)paintforce; } else { dParams[5] = 0; }
                                if (foldingBehaviour == true) { dParams[6] = 1; }
                                //Delta set here
                                maxSamples = iteration - lastSampleIndex;
                                // maxSamples is the number of iterations since the last GPU
                                // sampling pass. For example, iteration 120 with lastSampleIndex
                                // 110 gives 10, which is below 15, so slot 7 is set to 1. A gap of
                                // 20 sets it to 0.
                                if (maxSamples < 15) { dParams[7] = 1; } else { dParams[7] = 0; }
                                dParams[8] = samples.Count;
                            }
                            // Updated only after the delta is computed, so the next pass measures
                            // its gap from this iteration.
                            lastSampleIndex = iteration;

                            // Convert Point3d Values
                            var gpuSamples = new Vector3[samples.Count];
                            // Both arrays are sized from samples, and camDir is read at the same
                            // index, so camDir must hold at least samples.Count entries.
                            var gpuCam = new Vector3[samples.Count];

                            for (int i = 0; i < samples.Count; i++)
                            {
                                gpuSamples[i] = new Vector3(samples[i]);
                                gpuCam[i] = new Vector3(camDir[i]);
                            }
                            preStopwatch.Stop();
                            stageTimer.Stop();
                            timingDiagnostics += $"\nGPU Preprocessing Time: " + preStopwatch.ElapsedMilliseconds.ToString() + "ms";
                            AppendVerboseSectionTime(verboseProcessTimer, "Prepare GPU Input Buffers", stageTimer.ElapsedMilliseconds);
                            AppendVerboseSectionLine(verboseProcessTimer, "Mouse Radius", mRad);
                            AppendVerboseSectionLine(verboseProcessTimer, "Border Range", borderDist);
                            AppendVerboseSectionLine(verboseProcessTimer, "Max Samples Delta", maxSamples);
                            preStopwatch.Restart();
                            stageTimer.Restart();
                            // Runs the user-input kernels against the device vertex buffer
                            // gpuVerts. The keys are passed as an array, and the indices of the
                            // vertices hit come back in iParams.
                            pCompute.CalculateUserInput(userInputKernels, gpuVerts, gpuSamples, gpuCam, dParams, keys.ToArray(), out iParams);
                            preStopwatch.Stop();
                            stageTimer.Stop();
                            timingDiagnostics += $"\n| TOTAL: GPU Mouse Sample Processing Time: " + preStopwatch.ElapsedMilliseconds.ToString() + "ms";
                            AppendVerboseSectionTime(verboseProcessTimer, "GPU User Input Kernel", stageTimer.ElapsedMilliseconds);
                            
                            preStopwatch.Restart();
                            stageTimer.Restart();
                            // Convert Parameter Faces to Runtime Faces
                            runtimeFaces = iParams;

                            // runtimeFaces now refers to the same list as iParams. The caller's
                            // searchList is changed in place to hold exactly the kernel's result,
                            // so the caller sees the new search set after the call.
                            searchList.Clear();
                            searchList.AddRange(runtimeFaces);

                            timingDiagnostics += $"\n| COUNT: Rebuild Indices Count: {runtimeFaces.Count} verts";
                            preStopwatch.Stop();
                            stageTimer.Stop();
                            timingDiagnostics += $"\nGPU Mouse Sample Flag Processing Time: " + preStopwatch.ElapsedMilliseconds.ToString() + "ms";
                            AppendVerboseSectionTime(verboseProcessTimer, "Collect Rebuild Indices", stageTimer.ElapsedMilliseconds);
                            AppendVerboseSectionLine(verboseProcessTimer, "Rebuild Indices", runtimeFaces.Count);
                            AppendVerboseSectionLine(verboseProcessTimer, "SearchList After Sampling", searchList.Count);
                        }
                        catch (Exception ex)
                        {
                            // The message records the stage and the exception text, and error is
                            // raised for the caller to check. Execution continues to the
                            // move-count stage.
                            eM = $"Error Painting Mesh on GPU: \nStage: MoveVertices\n" + ex.Message;
                            error = true;
                        }
                    }
                }


                preStopwatch.Restart();
                stageTimer.Restart();

                preStopwatch.Stop();
                stageTimer.Stop();
                timingDiagnostics += "\nPre-Motion Vector Application Time: " + preStopwatch.ElapsedMilliseconds.ToString() + "ms";
                AppendVerboseSectionTime(verboseProcessTimer, "Pre Motion Staging", stageTimer.ElapsedMilliseconds);

                int moveCount = 0;
                // moveCount stays 0 unless the GPU path is enabled, a compute object exists and
                // the runtime mesh has vertices. BuildMoveVertexIndices returns how many vertices
                // the motion kernel must process and receives kDown along with the vertex count.
                if (enableGPU == true && pCompute != null && RuntimeVertexCount > 0)
                {
                    moveCount = pCompute.BuildMoveVertexIndices(
                        userInputKernels,
                        RuntimeVertexCount,
                        kDown
                    );
                }
                // When vertices are moving, all three display flags are cleared, so the display
                // uses the live data rather than the retained or host-packed copies.
                if (moveCount > 0)
                {
                    pendingFinalDisplaySync = false;
                    useHostRetainedDisplayPack = false;
                    forceFullHostPackForFinalDisplay = false;
                }
                else
                {
                    // "Idle" means nothing was hit or the key is up, while a non-empty retained
                    // display vertex list exists. In that case a final full host pack is requested
                    // once motion stops. In the idle branch useHostRetainedDisplayPack is left
                    // unchanged; the other branch clears it.
                    bool preservedMotionIdle = (searchList.Count == 0 || !kDown)
                        && retainedDisplayVerts != null && retainedDisplayVerts.Count > 0;
                    if (preservedMotionIdle)
                    {
                        pendingFinalDisplaySync = true;
                        forceFullHostPackForFinalDisplay = true;
                    }
                    else
                    {
                        useHostRetainedDisplayPack = false;
                        forceFullHostPackForFinalDisplay = false;
                    }
                }
                AppendVerboseSectionLine(verboseProcessTimer, "Move List Count", moveCount);
                AppendVerboseSectionLine(verboseProcessTimer, "Pending Final Display Sync", pendingFinalDisplaySync);
                // Kept for the next call so it can compare against this call's search and move
                // counts.
                _previousSearchCount = searchList.Count;
                _previousMoveCount = moveCount;

                // Painting stops after the sampling stage; only sculpting goes on to motion
                // vectors.
                if (paint == false)
                {
                    string proccessingStage = "";

                    // Determine whether to Process the Movement for the points
                    bool mVecPUT = moveCount > 0;
                    // Motion is processed only when the GPU reported at least one vertex to move.
                    AppendVerboseSectionLine(verboseProcessTimer, "Process Motion", mVecPUT);

                    // Here & is the non-short-circuit boolean AND and == binds first, so this
                    // reads as enableGPU && mVecPUT.
                    if (enableGPU & mVecPUT == true)
                    {
                        try
                        {
                            if (moveCount > 0)
                            {
                                preStopwatch.Restart();
                                stageTimer.Restart();

                                // Eleven-slot block for the motion kernel. Its layout differs from
                                // the sampling block: slot 5 is the mForce argument, slot 7 is the
                                // key-down flag, slot 8 is the raw paint force, and slots 9 and 10
                                // are the mouseForce and eulerian 0/1 flags. Unset flag slots keep
                                // their zero from array creation.
                                float[] dParams = new float[11];
                                {
                                    dParams[0] = (float)mRad; // Mouse Radius
                                    dParams[1] = (float)borderDist; // Z Axis Protection Parameter
                                    dParams[2] = 0;
                                    if (activeEdge == true) { dParams[2] = 1; } // edgeBool
                                    dParams[3] = (float)sculptingForce;
                                    dParams[4] = (float)pForce;
                                    dParams[5] = (float)mForce;
                                    if (foldingBehaviour == true) { dParams[6] = 1; }
                                    if (kDown == true) { dParams[7] = 1; }
                                    dParams[8] = (float)paintforce;
                                    if (mouseForce == true) { dParams[9] = 1; }
                                    if (eulerianBehaviour == true) { dParams[10] = 1; }
                                  
                                }

                                // proccessingStage names the step in progress, so the catch below
                                // can say where a failure happened. CalculateVectors then
                                // processes the first moveCount entries built by
                                // BuildMoveVertexIndices.
                                proccessingStage = "Processing Movement Vectors";
                                // Produce the new Vertices

                                pCompute.CalculateVectors(
                                    userInputKernels,
                                    moveCount,
                                    dParams
                                );
                                preStopwatch.Stop();
                                stageTimer.Stop();
                                timingDiagnostics += $"\n| TOTAL: GPU Motion Vector Calculation Time: " + preStopwatch.ElapsedMilliseconds.ToString() + "ms";
                                AppendVerboseSectionTime(verboseProcessTimer, "GPU Motion Vector Kernel", stageTimer.ElapsedMilliseconds);

                                proccessingStage = "Updating Mesh";

                                preStopwatch.Restart();
                                stageTimer.Restart();
                                preStopwatch.Stop();
                                stageTimer.Stop();
                                timingDiagnostics += $"\nGPU Mesh Update Time: " + preStopwatch.ElapsedMilliseconds.ToString() + "ms";
                                AppendVerboseSectionTime(verboseProcessTimer, "GPU Mesh Update", stageTimer.ElapsedMilliseconds);

                            }



                        }
                        catch (Exception ex)
                        {
                            // As in the sampling stage, the failure is stored in eM and error
                            // instead of being rethrown.
                            eM = $"Error Calculating Vectors on GPU: \nStage: {proccessingStage}\n" + ex.Message;
                            error = true;
                        }
                    }
                }


                {
                    preStopwatch.Restart();
                    stageTimer.Restart();
                    preStopwatch.Stop();
                    stageTimer.Stop();
                    timingDiagnostics += $"\nCooldown Time: " + preStopwatch.ElapsedMilliseconds.ToString() + "ms";
                    AppendVerboseSectionTime(verboseProcessTimer, "Cooldown / Finalize", stageTimer.ElapsedMilliseconds);
                }
                // The total covers the whole method, including all stage timings recorded above.
                processUserInputTotalTimer.Stop();
                AppendVerboseSectionTime(verboseProcessTimer, "Total Process User Input", processUserInputTotalTimer.ElapsedMilliseconds);
                if (verboseProcessTimer != null && verboseProcessTimer.Length > 0)
                {
                    // In verbose mode the detailed builder text overwrites the short timing lines
                    // gathered in timingDiagnostics, and it is also forwarded to the verbose log.
                    timingDiagnostics = verboseProcessTimer.ToString();
                    DiagVerboseAppend(timingDiagnostics);
                }
            }


            /// <summary>
            /// Convert PaintBrush GPU Object to Rhino Mesh
            /// </summary>
            /// <param name="pMesh"></param>
            /// <returns></returns>
            public Mesh ToRhinoMesh(PainterlyTypes.PainterlyMesh pMesh)
            {
                //Convert painterlyMesh and update on CPU
                var rm = new Mesh();
                // Falls back to the runtime mesh's host arrays when pMesh is null, has no vertex
                // object or has an empty device buffer. The || operators short-circuit, so
                // deviceVerts is only read when pMesh and its Vertices are non-null.
                if (pMesh == null || pMesh.Vertices == null || pMesh.deviceVerts.Length == 0)
                {
                    var runtimeMesh = RuntimePainterlyMesh;
                    if (runtimeMesh?.Vertices?.hostVertices != null)
                    {
                        // hostFaces is a 2D array with one row per face. If a fourth column exists
                        // and holds a non-negative index, the row is a quad; otherwise it is a
                        // triangle. For example, row {4,5,6,-1} becomes triangle 4,5,6, and
                        // {4,5,6,7} becomes a quad.
                        Vector3[] verts = runtimeMesh.Vertices.hostVertices;
                        int[,] triangles = runtimeMesh.Faces.hostFaces;

                        Point3f[] pV = new Point3f[verts.Length];
                        // Each iteration writes only its own slot of pV, so the conversion can run
                        // in parallel without locking.
                        Parallel.For(0, verts.Length, i =>
                        {
                            pV[i] = verts[i].ToPoint3f();
                        });
                        rm.Vertices.AddVertices(pV);

                        int fCount = triangles.GetLength(0);
                        int stride = triangles.GetLength(1);
                        for (int index = 0; index < fCount; index++)
                        {
                            if (stride > 3 && triangles[index, 3] >= 0)
                            {
                                rm.Faces.AddFace(
                                    triangles[index, 0],
                                    triangles[index, 1],
                                    triangles[index, 2],
                                    triangles[index, 3]);
                            }
                            else
                            {
                                rm.Faces.AddFace(
                                    triangles[index, 0],
                                    triangles[index, 1],
                                    triangles[index, 2]);
                            }
                        }

                        // The fallback mesh is returned without computing normals, unlike the
                        // device path below.
                        return rm;
                    }
                    // Reached when the runtime mesh has no host vertices. With no pMesh, an empty
                    // mesh is returned; otherwise execution continues to the device path using
                    // pMesh.
                    if (pMesh == null)
                    {
                        return rm;
                    }
                }

                // GetAsArray1D copies the device vertex buffer into a new host array. Positions
                // come from the GPU, but face topology comes from the host-side hostFaces.
                Vector3[] meshVerts = pMesh.deviceVerts.GetAsArray1D();
                Point3f[] paintVerts = new Point3f[meshVerts.Length];
                Parallel.For(0, meshVerts.Length, i =>
                {
                    paintVerts[i] = (meshVerts[i].ToPoint3f());
                });
                // One face slot per pMesh.FaceCount, filled by index in parallel, so faces keep
                // their original order.
                MeshFace[] paintFaces = new MeshFace[pMesh.FaceCount];
                Parallel.For(0, pMesh.FaceCount, i =>
                {
                    try
                    {
                        // Applies the same quad-or-triangle rule as the fallback path, checking
                        // the column count for each face.
                        paintFaces[i] = pMesh.Faces.hostFaces.GetLength(1) > 3 && pMesh.Faces.hostFaces[i, 3] >= 0
                        ? new MeshFace(
                        pMesh.Faces.hostFaces[i, 0],
                        pMesh.Faces.hostFaces[i, 1],
                        pMesh.Faces.hostFaces[i, 2],
                        pMesh.Faces.hostFaces[i, 3])
                        : new MeshFace(
                        pMesh.Faces.hostFaces[i, 0],
                        pMesh.Faces.hostFaces[i, 1],
                        pMesh.Faces.hostFaces[i, 2]);
                    }
                    catch (Exception) { }

                });


                // Vertices are added before faces so that face indices refer to vertices that
                // already exist. Normals are computed last from the finished geometry.
                rm.Vertices.AddVertices(paintVerts);
                rm.Faces.AddFaces(paintFaces);
                rm.Normals.ComputeNormals();
                return rm;
            }

            /// <summary>
            /// Unsafe Method to Update Vector Arrays Mesh. It is equivalent to typical but is significantly faster for dense mesh.
            /// </summary>
            /// <param name="rhinoMesh"></param>

            public unsafe void UpdateMeshUnsafe(Mesh rhinoMesh)
            {
                // Paint Vertices as a 1D Array
                Vector3[] paintVerts;
                // Full copy: every vertex position and vertex normal in the Rhino mesh is
                // overwritten from the static painterlyMesh's GPU buffers, up to the shortest of
                // the three lengths.
                Vector3[] paintNorms;

                // Switches the mesh to single-precision vertices, so the Point3f float array
                // obtained from the lock is the vertex storage written below.
                rhinoMesh.Vertices.UseDoublePrecisionVertices = false;

                int maxV = rhinoMesh.Vertices.Count;

                // Both reads copy device buffers to the host on every call. Positions come from
                // deviceVerts and normals from deviceVertexNormals.
                paintVerts = PainterlyBehaviors.painterlyMesh.pCompute.painterlyMesh.deviceVerts.GetAsArray1D();
                paintNorms = PainterlyBehaviors.painterlyMesh.pCompute.painterlyMesh.Normals.deviceVertexNormals.GetAsArray1D();
                // Clamps to the shortest of the mesh, position and normal arrays. For example, a
                // 1000-vertex mesh with 998 device vertices copies 998, and a missing array makes
                // the count 0 and returns early.
                maxV = Math.Min(maxV, Math.Min(paintVerts?.Length ?? 0, paintNorms?.Length ?? 0));
                if (maxV <= 0)
                {
                    return;
                }



                // dirtyAll marks the mesh's cached data as stale when the lock is released, so
                // Rhino picks up the raw writes.
                using (MeshUnsafeLock mul = rhinoMesh.GetUnsafeLock(dirtyAll: true))
                {
                    // Vertex Data
                    int vCount;

                    void* vertexPointPtr = mul.VertexPoint3fArray(out vCount);
                    // Both pointers address packed xyz float triples, so vertex i occupies floats
                    // 3i, 3i+1 and 3i+2 in each array.
                    float* vp = (float*)vertexPointPtr;

                    // Normal Data

                    void* normalPtr = mul.NormalVector3fArray(out vCount);
                    float* vn = (float*)normalPtr;

                    void CopyVertexData(int i)
                    {
                        if (i >= maxV)
                        {
                            return;
                        }

                        int vidx = i * 3;
                        vp[vidx] = (float)paintVerts[i].X;
                        vp[vidx + 1] = (float)paintVerts[i].Y;
                        vp[vidx + 2] = (float)paintVerts[i].Z;

                        vn[vidx] = (float)paintNorms[i].X;
                        vn[vidx + 1] = (float)paintNorms[i].Y;
                        vn[vidx + 2] = (float)paintNorms[i].Z;
                    }

                    // Counts above 256 are split across threads, while smaller counts run in a
                    // plain loop. Each index writes a distinct triple in both arrays.
                    if (maxV > 256)
                    {
                        Parallel.For(0, maxV, CopyVertexData);
                    }
                    else
                    {
                        for (int i = 0; i < maxV; i++)
                        {
                            CopyVertexData(i);
                        }
                    }

                }
            }


            /// <summary>
            /// Partial Mesh Update (Range Over Index)
            /// </summary>
            /// <param name="rhinoMesh"></param>
            /// <param name="activeVertices"></param>
            /// <param name="activeVertexCount"></param>
            /// <param name="dirtyPositions"></param>
            /// <param name="dirtyNormals"></param>
            public unsafe void UpdateMeshUnsafe(
                Mesh rhinoMesh,
                int[] activeVertices,
                int activeVertexCount,
                float[] dirtyPositions,
                float[] dirtyNormals)
            {
                // Partial write: only the listed vertices are updated from caller-supplied
                // position and normal buffers. Nothing is written when the count is non-positive,
                // either array is null, or the buffer sizes match neither supported layout.
                rhinoMesh.Vertices.UseDoublePrecisionVertices = false;
                int maxV = rhinoMesh.Vertices.Count;

                // Uses the smaller of the stated count and the array length, so a null
                // activeVertices array gives 0 and returns early.
                int writeCount = Math.Min(activeVertexCount, activeVertices?.Length ?? 0);
                if (writeCount <= 0 || dirtyPositions == null || dirtyNormals == null)
                {
                    return;
                }

                // Compact layout packs one triple per active entry, in list order; indexed layout
                // spans the whole mesh, with vertex v at 3v. Compact is checked first, so it wins
                // when both fit. For example, with activeVertices {7,2}, compact arrays of length
                // 6 send floats 0..2 to vertex 7 and 3..5 to vertex 2; indexed arrays send floats
                // 21..23 to vertex 7.
                bool compactLayout = dirtyPositions.Length == writeCount * 3
                    && dirtyNormals.Length == writeCount * 3;
                bool indexedLayout = dirtyPositions.Length >= maxV * 3
                    && dirtyNormals.Length >= maxV * 3;

                // Buffers matching neither layout are ignored, and the mesh is left untouched.
                if (!compactLayout && !indexedLayout)
                {
                    return;
                }

                using (MeshUnsafeLock mul = rhinoMesh.GetUnsafeLock(dirtyAll: true))
                {
                    int vertexCount;
                    float* vp = (float*)mul.VertexPoint3fArray(out vertexCount);
                    float* vn = (float*)mul.NormalVector3fArray(out vertexCount);

                    void ProcessVertexRange(int j)
                    {
                        int vertex = activeVertices[j];
                        // Negative or out-of-range vertex indices are skipped instead of writing
                        // outside the locked arrays.
                        if (vertex < 0 || vertex >= maxV)
                        {
                            return;
                        }

                        int targetIdx = vertex * 3;
                        // Compact data is read by list position j, and indexed data by the
                        // vertex's own offset. The destination is always the vertex's offset.
                        int sourceIdx = compactLayout ? (j * 3) : targetIdx;

                        vp[targetIdx]     = dirtyPositions[sourceIdx];
                        vp[targetIdx + 1] = dirtyPositions[sourceIdx + 1];
                        vp[targetIdx + 2] = dirtyPositions[sourceIdx + 2];

                        vn[targetIdx]     = dirtyNormals[sourceIdx];
                        vn[targetIdx + 1] = dirtyNormals[sourceIdx + 1];
                        vn[targetIdx + 2] = dirtyNormals[sourceIdx + 2];
                    }

                    if (writeCount > 256)
                    {
                        Parallel.For(0, writeCount, ProcessVertexRange);
                    }
                    else
                    {
                        for (int i = 0; i < writeCount; i++)
                        {
                            ProcessVertexRange(i);
                        }
                    }
                }
            }

            /// <summary>
            /// When polish is true, the face normals of the faces in the class's activeFaces field
            /// are recomputed from the current vertex positions. This overload applies no range
            /// check to vIndices or activeFaces.
            /// </summary>
            public unsafe void UpdateMeshUnsafe(Mesh rhinoMesh, IReadOnlyList<int> activeVertices, bool polish)
            {
                rhinoMesh.Vertices.UseDoublePrecisionVertices = false;

                // Uses the list directly when it is already an int array; other list types are
                // copied once.
                var vIndices = activeVertices as int[] ?? activeVertices.ToArray();
                int maxV = rhinoMesh.Vertices.Count;

                using (MeshUnsafeLock mul = rhinoMesh.GetUnsafeLock(dirtyAll: true))
                {
                    // Get Vertex and Normal Array Pointers
                    int vCount;
                    float* vp = (float*)mul.VertexPoint3fArray(out vCount);
                    // fN points at the mesh's face normal floats, one xyz triple per face, at
                    // offset 3 × face index.
                    float* fN = (float*)mul.FaceNormalsArray(ref vCount);
                    float* vn = (float*)mul.NormalVector3fArray(out vCount);


                    void ProcessVertexRange(int j)
                    {
                        int currentIndex = vIndices[j];

                        // Copy Point Data
                        int pointOffset = currentIndex * 3;
                        float posX = vp[pointOffset];
                        float posY = vp[pointOffset + 1];
                        float posZ = vp[pointOffset + 2];

                        // Write Point Data
                        vp[pointOffset] = posX;
                        vp[pointOffset + 1] = posY;
                        vp[pointOffset + 2] = posZ;

                        // Copy Normal Data
                        int normalOffset = currentIndex * 3;
                        float normX = vn[normalOffset];
                        float normY = vn[normalOffset + 1];
                        float normZ = vn[normalOffset + 2];

                        // Write Normal Data
                        vn[normalOffset] = normX;
                        vn[normalOffset + 1] = normY;
                        vn[normalOffset + 2] = normZ;
                    }

                    // Builds the face normal from corners A, B and C only, so a quad's fourth
                    // corner plays no part. The result is written to that face's triple in fN.
                    void PolishFaceNormals(int i)
                    {
                        int faceIndex = activeFaces[i];
                        MeshFace face = rhinoMesh.Faces[faceIndex];
                        int o0 = face.A * 3;
                        int o1 = face.B * 3;
                        int o2 = face.C * 3;

                        float[] v0 = { vp[o0], vp[o0 + 1], vp[o0 + 2] };
                        float[] v1 = { vp[o1], vp[o1 + 1], vp[o1 + 2] };
                        float[] v2 = { vp[o2], vp[o2 + 1], vp[o2 + 2] };

                        float[] n = ComputeFaceNormal(v0, v1, v2);

                        fN[faceIndex * 3] = n[0];
                        fN[faceIndex * 3 + 1] = n[1];
                        fN[faceIndex * 3 + 2] = n[2];
                    }

                    if (vIndices.Length > 256)
                    {
                        Parallel.For(0, vIndices.Length, ProcessVertexRange);
                    }
                    else
                    {
                        for (int i = 0; i < vIndices.Length; i++)
                        {
                            ProcessVertexRange(i);
                        }
                    }

                    // Face polishing switches to parallel at 64 faces, lower than the 256 used for
                    // vertices.
                    if (polish == true)
                    {
                        if (activeFaces.Length > 64)
                        {
                            Parallel.For(0, activeFaces.Length, PolishFaceNormals);
                        }
                        else
                        {
                            for (int i = 0; i < activeFaces.Length; i++)
                            {
                                PolishFaceNormals(i);
                            }
                        }
                    }
                }

            }


            /// <summary>
            /// Zeroes the face normals of the given activeFaces, then rescales each active vertex
            /// normal to unit length. Unlike the previous overload, activeFaces comes in as a
            /// parameter.
            /// </summary>
            public unsafe void UpdateMeshUnsafe(
                Mesh rhinoMesh,
                IReadOnlyList<int> activeVertices,
                int[] activeFaces,
                VertexFaceTopology vertexFaceTopology)
            {
                rhinoMesh.Vertices.UseDoublePrecisionVertices = false;

                var vertToFaces = vertexFaceTopology.FaceVertices;
                int vertCount = vertexFaceTopology.FaceCount.Length;
                var vIndices = activeVertices as int[] ?? activeVertices.ToArray();
                int vCountRhino = rhinoMesh.Vertices.Count;

                int maxV = rhinoMesh.Vertices.Count;

                using (MeshUnsafeLock mul = rhinoMesh.GetUnsafeLock(dirtyAll: true))
                {
                    int vCount;
                    float* vp = (float*)mul.VertexPoint3fArray(out vCount);
                    float* fN = (float*)mul.FaceNormalsArray(ref vCount);
                    float* vn = (float*)mul.NormalVector3fArray(out vCount);

                    void ProcessVertex(int currentIndex, bool polish)
                    {
                        if (currentIndex >= maxV)
                        {
                            return;
                        }

                        int offset = currentIndex * 3;

                        float posX = vp[offset];
                        float posY = vp[offset + 1];
                        float posZ = vp[offset + 2];

                        vp[offset] = posX;
                        vp[offset + 1] = posY;
                        vp[offset + 2] = posZ;

                        float normX = vn[offset];
                        float normY = vn[offset + 1];
                        float normZ = vn[offset + 2];

                        vn[offset] = normX;
                        vn[offset + 1] = normY;
                        vn[offset + 2] = normZ;
                    }

                    int vertexCount = vIndices.Length;
                    if (vertexCount > 256)
                    {
                        Parallel.For(0, vertexCount, i =>
                        {
                            ProcessVertex(vIndices[i], false);
                        });
                    }
                    else
                    {
                        for (int i = 0; i < vertexCount; i++)
                        {
                            ProcessVertex(vIndices[i], false);
                        }
                    }

                    // Sets each listed face's normal triple to (0,0,0). Face indices are not
                    // range-checked here.
                    void PolishFaceData(int i)
                    {
                        int faceNr = activeFaces[i];

                        fN[faceNr * 3] = 0;
                        fN[faceNr * 3 + 1] = 0;
                        fN[faceNr * 3 + 2] = 0;
                    }

                    // Faces are handled in parallel above 64 and serially otherwise; each face
                    // touches only its own triple.
                    if (activeFaces.Length > 64)
                    {
                        Parallel.For(0, activeFaces.Length, PolishFaceData);
                    }
                    else
                    {
                        for (int i = 0; i < activeFaces.Length; i++)
                        {
                            PolishFaceData(i);
                        }
                    }

                    // Normalize all vertices
                    if (vertexCount > 256)
                    {
                        // Divides each active vertex normal by its length. For example, (3,0,4)
                        // has length 5 and becomes (0.6,0,0.8). A zero-length normal is left as is
                        // to avoid dividing by zero.
                        Parallel.For(0, vertexCount, i =>
                        {
                            int vertex = vIndices[i];
                            // Indices at or beyond the mesh vertex count are skipped; negative
                            // indices are not checked.
                            if (vertex >= maxV)
                            {
                                return;
                            }
                            int offset = vertex * 3;

                            float normX = vn[offset];
                            float normY = vn[offset + 1];
                            float normZ = vn[offset + 2];
                            float length = (float)Math.Sqrt(normX * normX + normY * normY + normZ * normZ);
                            if (length > 0f)
                            {
                                vn[offset] = normX / length;
                                vn[offset + 1] = normY / length;
                                vn[offset + 2] = normZ / length;
                            }
                        });
                    }
                    else
                    {
                        // Serial version of the same normalization, used for 256 or fewer active
                        // vertices.
                        for (int i = 0; i < vertexCount; i++)
                        {
                            int vertex = vIndices[i];
                            if (vertex >= maxV)
                            {
                                continue;
                            }
                            int offset = vertex * 3;

                            float normX = vn[offset];
                            float normY = vn[offset + 1];
                            float normZ = vn[offset + 2];
                            float length = (float)Math.Sqrt(normX * normX + normY * normY + normZ * normZ);
                            if (length > 0f)
                            {
                                vn[offset] = normX / length;
                                vn[offset + 1] = normY / length;
                                vn[offset + 2] = normZ / length;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Allocation-free collection of the faces touching the searched vertices.
            /// A stamp array with an epoch that increments per call replaces a per-call HashSet,
            /// so the array is implicitly cleared and only zeroed when the epoch counter wraps.
            /// Per-thread local lists are concatenated at the end via CopyTo.
            /// </summary>
            private int NextFaceStamp()
            {
                // Interlocked.Increment gives each call its own stamp value. When it reaches
                // int.MaxValue, the stamp array is cleared to zero and numbering restarts at 1.
                // Zeroed entries can then never equal a new stamp, and no stale mark can collide
                // with a reused value.
                int stamp = Interlocked.Increment(ref _faceStampEpoch);
                if (stamp == int.MaxValue)
                {
                    Array.Clear(_faceStamp, 0, _faceStamp.Length);
                    _faceStampEpoch = 1;
                    stamp = 1;
                }
                return stamp;
            }

            /// <summary>
            /// Returns each face touching any vertex in searchList exactly once, in no guaranteed
            /// order. Faces outside 0..faceCount-1 are dropped.
            /// </summary>
            private int[] BuildActiveFacesFast(IReadOnlyList<int> searchList, VertexFaceTopology vFT, int faceCount)
            {
                // Reallocates only when the face count changes; a new array is all zeros, which
                // matches no issued stamp.
                if (_faceStamp == null || _faceStamp.Length != faceCount)
                {
                    _faceStamp = new int[faceCount];
                }
                int stamp = NextFaceStamp();
                // Work is split into one chunk per processor, with a per-thread list for each, so
                // no shared list is written concurrently.
                int maxThreads = Math.Max(1, Environment.ProcessorCount);
                var locals = new List<int>[maxThreads];
                for (int t = 0; t < maxThreads; t++)
                {
                    locals[t] = new List<int>(256);
                }
                Parallel.For(0, maxThreads, new ParallelOptions { MaxDegreeOfParallelism = maxThreads }, t =>
                {
                    // Multiplying before dividing spreads the remainder. For example, 10 vertices
                    // on 4 threads gives the chunks [0,2), [2,5), [5,7) and [7,10), covering every
                    // entry once.
                    int chunkStart = t * searchList.Count / maxThreads;
                    int chunkEnd = (t + 1) * searchList.Count / maxThreads;
                    var local = locals[t];
                    for (int k = chunkStart; k < chunkEnd; k++)
                    {
                        int v = searchList[k];
                        // Each vertex row in FaceVertices holds up to vk_shift face slots. A -1
                        // ends that vertex's list early.
                        for (int j = 0; j < vk_shift; j++)
                        {
                            int f = vFT.FaceVertices[v, j];
                            if (f == -1) break;
                            // The unsigned cast rejects negative and too-large indices in one
                            // test. Interlocked.Exchange returns the previous stamp, so only the
                            // first thread to mark a face in this call adds it, even when two
                            // vertices share that face.
                            if ((uint)f < (uint)faceCount && Interlocked.Exchange(ref _faceStamp[f], stamp) != stamp)
                            {
                                local.Add(f);
                            }
                        }
                    }
                });
                // Per-thread lists are joined in thread order. Within a thread, faces appear in
                // the order first marked, and the lists are cleared afterwards.
                int totalCount = 0;
                for (int t = 0; t < maxThreads; t++) totalCount += locals[t].Count;
                var result = new int[totalCount];
                int offset = 0;
                for (int t = 0; t < maxThreads; t++)
                {
                    locals[t].CopyTo(result, offset);
                    offset += locals[t].Count;
                    locals[t].Clear();
                }
                return result;
            }

            /// <summary>
            /// Returns the indices whose value is greater than zero. Zero, negative and NaN values
            /// fail the comparison and are left out. For example, values {0, 0.5, 0, 2} give {1,
            /// 3}.
            /// </summary>
            private int[] BuildActiveVerticesFast(IReadOnlyList<float> activeRangeValues)
            {
                // A null or empty input gives an empty array without starting any threads.
                int vertexCount = activeRangeValues?.Count ?? 0;
                if (vertexCount == 0)
                {
                    return Array.Empty<int>();
                }
                int maxThreads = Math.Max(1, Environment.ProcessorCount);
                var locals = new List<int>[maxThreads];
                for (int t = 0; t < maxThreads; t++)
                {
                    locals[t] = new List<int>(256);
                }
                Parallel.For(0, maxThreads, new ParallelOptions { MaxDegreeOfParallelism = maxThreads }, t =>
                {
                    // Uses the same remainder-spreading chunk split as the face builder. Indices
                    // rise within each chunk, and chunks are concatenated in thread order, so the
                    // result is in ascending order.
                    int chunkStart = t * vertexCount / maxThreads;
                    int chunkEnd = (t + 1) * vertexCount / maxThreads;
                    var local = locals[t];
                    for (int k = chunkStart; k < chunkEnd; k++)
                    {
                        if (activeRangeValues[k] > 0f)
                        {
                            local.Add(k);
                        }
                    }
                });
                // Totals the per-thread counts first, so the result array is allocated once at its
                // exact size before the copies.
                int totalCount = 0;
                for (int t = 0; t < maxThreads; t++) totalCount += locals[t].Count;
                var result = new int[totalCount];
                int offset = 0;
                for (int t = 0; t < maxThreads; t++)
                {
                    locals[t].CopyTo(result, offset);
                    offset += locals[t].Count;
                }
                return result;
            }
        }
    }
    #endregion
}
