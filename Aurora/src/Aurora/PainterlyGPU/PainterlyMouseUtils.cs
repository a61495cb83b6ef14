/*
 * ILGPU kernels that turn mouse strokes into per-vertex activity and displacement on a mesh, plus
 * one CPU helper that groups flagged vertex indices by mouse sample. MousePaintKernel and
 * SampleSearch measure each vertex against the mouse samples, and MousePaintKernel also raises or
 * lowers activity and builds sculpt and paint vectors. The flag, clear, compact and gather kernels
 * reduce the active or rebuild-flagged vertices to a dense index list and packed float arrays.
 * ProcessMovementVectors and CombineVectors work only on vertices named in such a move list, and
 * CombineVectors is the step that changes positions. Each kernel reads userParams by fixed index,
 * and the same index means different things in different kernels.
 */
using ILGPU;
using ILGPU.Runtime;
using PainterlyExpansion;
using PainterlyExpansion.PainterlyTypes;


using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace Aurora.PainterlyGPU
{
    /// <summary>
    /// All members are static. Each kernel handles one element per thread, and the only
    /// coordination between threads is the atomic counter in CompactFlaggedIndices.
    /// </summary>
    internal class PainterlyMouseUtils
    {
    

        // inactivity logic for the canvas
        public static void CooldownKernel(Index1D index, ArrayView<float> activeRange, float rate)
        {
            // Activity fades by rate on each launch and is clamped at zero, and entries already at
            // or below zero are left alone. A rate of 0.1 takes a fully active vertex (1.0) to
            // zero in about ten launches.
            if ((int)index >= activeRange.Length) {
                return;
            }
            else {
                if (activeRange[index] > 0){
                    activeRange[index] -= rate;
                    if (activeRange[index] < 0) {
                        activeRange[index] = 0;
                    }
                }
            }
        }

        public static void BuildActiveVertexFlags(Index1D index, ArrayView<float> activeRange, ArrayView<int> flags)
        {
            // The guard covers both buffers, so when their lengths differ only the shorter prefix
            // is written. A vertex is flagged 1 only for strictly positive activity.
            if ((int)index >= flags.Length || (int)index >= activeRange.Length) {
                return;
            }

            flags[index] = activeRange[index] > 0 ? 1 : 0;
        }

        public static void ClearIntBufferKernel(Index1D index, ArrayView<int> values, int value)
        {
            // Fills every element with value, which can reset the counter that
            // CompactFlaggedIndices increments.
            if ((int)index >= values.Length) {
                return;
            }

            values[index] = value;
        }

        /// <summary>
        /// Stream compaction: each flagged thread reserves the next free slot by atomically
        /// incrementing compactedCount[0], then writes its own index into that slot.
        /// compactedCount[0] must be zero before launch, and compactedIndices must hold at least as
        /// many entries as there are positive flags. Slot order follows thread scheduling, not
        /// vertex order: flags [1,0,1] give a count of 2 and indices {0,2} or {2,0}.
        /// </summary>
        public static void CompactFlaggedIndices(Index1D index, ArrayView<int> flags, ArrayView<int> compactedIndices, ArrayView<int> compactedCount)
        {
            if ((int)index >= flags.Length) {
                return;
            }

            if (flags[index] <= 0) {
                return;
            }

            int writeIndex = Atomic.Add(ref compactedCount[0], 1);
            compactedIndices[writeIndex] = (int)index;
        }

        public static void BuildMoveVertexFlagsKernel(
            Index1D index,
            ArrayView<float> activeRange,
            ArrayView<int> rebuildFlags,
            ArrayView<int> moveFlags,
            int includeRebuildFlags)
        {
            // A vertex moves when it is active. When includeRebuildFlags is non-zero, a positive
            // rebuild flag also makes it move. A rebuildFlags buffer shorter than moveFlags
            // contributes nothing past its end.
            if ((int)index >= moveFlags.Length || (int)index >= activeRange.Length) {
                return;
            }

            int shouldMove = activeRange[index] > 0 ? 1 : 0;
            if (includeRebuildFlags != 0 && (int)index < rebuildFlags.Length && rebuildFlags[index] > 0) {
                shouldMove = 1;
            }

            moveFlags[index] = shouldMove;
        }

        public static void GatherDirtyVertexDataKernel(
            Index1D compactIndex,
            ArrayView<int> moveIndices,
            ArrayView<Vector3> verts,
            ArrayView<Vector3> normals,
            ArrayView<float> activeRange,
            ArrayView<float> compactPositions,
            ArrayView<float> compactNormals,
            ArrayView<float> compactActiveRange)
        {
            // Compact entry k gets three position floats and three normal floats starting at 3k,
            // and one activity value at k. An entry whose source index or destination slots are
            // out of range is skipped, and its slots keep whatever they held.
            if ((int)compactIndex >= moveIndices.Length) {
                return;
            }

            int sourceIndex = moveIndices[compactIndex];
            if (sourceIndex < 0 || (int)sourceIndex >= verts.Length) {
                return;
            }

            // Example: compact entry 4 writes floats 12, 13 and 14 of each packed array.
            int triIndex = (int)compactIndex * 3;
            if (triIndex + 2 >= compactPositions.Length || triIndex + 2 >= compactNormals.Length || (int)compactIndex >= compactActiveRange.Length) {
                return;
            }

            Vector3 pos = verts[sourceIndex];
            compactPositions[triIndex] = pos.X;
            compactPositions[triIndex + 1] = pos.Y;
            compactPositions[triIndex + 2] = pos.Z;

            if ((int)sourceIndex < normals.Length)
            {
                Vector3 n = normals[sourceIndex];
                compactNormals[triIndex] = n.X;
                compactNormals[triIndex + 1] = n.Y;
                compactNormals[triIndex + 2] = n.Z;
            }
            else
            {
                // When the vertex has no normal, the +Z unit vector is written instead of zeros.
                compactNormals[triIndex] = 0f;
                compactNormals[triIndex + 1] = 0f;
                compactNormals[triIndex + 2] = 1f;
            }

            // Activity missing for the source vertex is written as 0, so that vertex is treated as
            // inactive.
            compactActiveRange[compactIndex] = (int)sourceIndex < activeRange.Length ? activeRange[sourceIndex] : 0f;
        }




        // processes the given vectors (move based on user input, paint based on inact, sculpt removes changes)
        public static void CombineVectors(Index1D i, ArrayView<int> moveList, ArrayView<float> userParams, ArrayView<Vector3> verts, ArrayView<Vector3> vecs, ArrayView<Vector3> paintVecs, ArrayView<Vector3> sculptVecs, ArrayView<float> activeRange, ArrayView<float> borderRange)
        {
            // Thread i handles vertex moveList[i], and moveList[i] is read before any guard. The
            // launch extent must therefore not exceed the move list's length.
            int index = moveList[i];
            if (index < 0 || index >= vecs.Length)
            {
                return;
            }
            Vector3 mouseVectors = new Vector3(0, 0, 0);



            // unpack params
            bool addMouseVectors = false;
            // This kernel's userParams layout: [6]==1 adds the stored vector, [7]==1 adds the
            // sculpt vector, and [9]>0 adds the paint vector scaled by the strength in [8].
            if (userParams[6] == 1)
            {
                addMouseVectors = true;
            }

            bool sculpting = false;
            if (userParams[7] == 1)
            {
                sculpting = true;
            }

            bool inact = false;
            if (userParams[9] > 0)
            {
                inact = true;
            }

            float selectedAct = userParams[8];




            // if we are using mouse vec
            if (addMouseVectors)
            {
                // The stored vector counts only for vertices that are still active.
                if (activeRange[index] > 0)
                {

                    mouseVectors += vecs[index];
                }
            }



            if (sculpting)
            {
                mouseVectors += sculptVecs[index];
            }

           
            if (inact)
            {
                if (activeRange[index] > 0) {

                    // The paint contribution is scaled by 0.1, the strength in [8] and the vertex
                    // activity. Paint (1,0,0) with strength 2 and activity 0.5 gives (0.1,0,0).
                    Vector3 inactVecs = paintVecs[index] * 0.1f * selectedAct * activeRange[index];
                    if (inactVecs.Length > 0) {
                        mouseVectors += inactVecs;
                    }
                }
                
            }



            // vecs is both input and output. After this kernel it holds the offset just applied to
            // the position, not what was accumulated before.
            vecs[index] = mouseVectors;
            verts[index] += mouseVectors;
        }




        // distance of every vertex to each mouse sample; -1 where the sample is beyond the mouse radius (params[0])
        public static void SampleSearch(Index1D index, ArrayView<Vector3> verts, ArrayView<Vector3> mouseSamples, ArrayView<float> userParams, ArrayView2D<float, Stride2D.DenseX> distSamples)
        {
            int i = (int)index;
            // One thread per vertex. The thread does nothing if the vertex has no row in
            // distSamples.
            if (i >= verts.Length || i >= distSamples.Extent.X)
            {
                return;
            }

            float length = userParams[0];
            int count = (int)mouseSamples.Length;
            // Samples beyond the matrix width are ignored rather than written out of bounds.
            if (count > distSamples.Extent.Y)
            {
                count = (int)distSamples.Extent.Y;
            }

            for (int m = 0; m < count; m++)
            {
                float dist = Vector3.Distance(verts[i], mouseSamples[m]);
                // The test is strict: with radius 2, a distance of 1.5 is stored and a distance of
                // exactly 2 becomes -1.
                distSamples[i, m] = dist < length ? dist : -1f;
            }
        }

        // turns the accumulated behaviour vectors of the moving vertices into this frame's motion:
        // the averaged vector scaled to the folding force and the vertex activity, plus a neighbour smoothing pull;
        // with Freeze Border on, naked vertices stay put and motion fades out within the border range
        public static void ProcessMovementVectors(Index1D i, ArrayView<Vector3> verts, ArrayView<Vector3> vecs, ArrayView<float> weights, ArrayView<float> userParams, ArrayView2D<int, Stride2D.DenseX> topology, ArrayView<int> topoCount, ArrayView<float> activeRange, ArrayView<float> borderRange, ArrayView<int> moveList, ArrayView<int> nakedVertices)
        {
            // As in CombineVectors, thread i works on vertex moveList[i].
            int index = moveList[i];
            if (index < 0 || index >= vecs.Length)
            {
                return;
            }

            float active = activeRange[index];
            Vector3 motion = new Vector3(0, 0, 0);
            // A positive weight only gates this step. Dividing by it leaves the direction
            // unchanged and the normalisation removes the length, so the step is userParams[4]
            // times activity long. With [4]=0.2 and activity 0.5, the step is 0.1.
            if (weights[index] > 0)
            {
                motion = vecs[index] / weights[index];
                if (motion.Length > 0)
                {
                    motion = Vector3.Normalize(motion) * userParams[4] * active;
                }
            }

            // Neighbour rows are read up to topoCount but never past the topology width, and a -1
            // entry ends the row early.
            int count = topoCount[index];
            if (count > topology.Extent.Y)
            {
                count = (int)topology.Extent.Y;
            }
            Vector3 sum = new Vector3(0, 0, 0);
            int used = 0;
            for (int j = 0; j < count; j++)
            {
                int idx = topology[index, j];
                if (idx < 0)
                {
                    break;
                }
                sum += verts[idx];
                used++;
            }
            if (used > 0)
            {
                // This is a pull toward the neighbour centroid, scaled by activity. A vertex at
                // the origin with neighbours (1,0,0) and (0,1,0) and activity 0.5 gets
                // (0.25,0.25,0) added.
                motion += (sum / (float)used - verts[index]) * active;
            }

            // With [2]==1, a vertex whose nakedVertices entry is 0 gets no motion at all.
            // Otherwise, when [1] is positive, motion scales linearly with borderRange up to [1]:
            // [1]=4 and a range of 1 keep a quarter.
            if (userParams[2] == 1)
            {
                float borderDist = userParams[1];
                if (nakedVertices[index] == 0)
                {
                    motion = new Vector3(0, 0, 0);
                }
                else if (borderDist > 0 && borderRange[index] < borderDist)
                {
                    motion *= borderRange[index] / borderDist;
                }
            }

            // Only vecs is written and verts is untouched. The motion reaches positions only
            // through a kernel such as CombineVectors that adds vecs to verts.
            vecs[index] = motion;
        }

        // handles the mouse events as vectors, computes distance vs length one vertex at a time
        public static void MousePaintKernel(
            Index1D index, ArrayView<Vector3> verts, ArrayView<Vector3> sVecs, ArrayView<Vector3> paintVecs, ArrayView<Vector3> mouseSamples, ArrayView<Vector3> camVecs, ArrayView<int> keys, ArrayView<float> userParams, ArrayView2D<float, Stride2D.DenseX> distSamples, ArrayView2D<int, Stride2D.DenseX> topology, ArrayView<int> topoCount, ArrayView<float> activeRange, ArrayView<float> borderRange, ArrayView<int> rebuildFlags, ArrayView<Vector3> originalVerts)
        {
            // One thread per vertex. userParams layout here: [0] radius, [1] divisor for
            // borderRange in sculpt falloff, [2]==1 border limiting, [3] stretch factor, [5]>0
            // directional paint, [7]==1 inversion, [8] sample count.
            int i = (int)index;
            if (i >= paintVecs.Length)
            {
                return;
            }

            Vector3 vert = verts[i];
            // The sample count comes from userParams, truncated to an integer, not from
            // mouseSamples.Length.
            int count = (int)userParams[8];

            // Mouse params
            float length = userParams[0];
            float activeLength = userParams[1];


            // sculpting params
            sVecs[i] = new Vector3(0, 0, 0);
            bool sculpting = false;
            if (userParams[2] == 1)
            {
                sculpting = true;
            }
            float stretchSmooth = userParams[3];

            // paint params
            bool inact = false;
            if (userParams[5] > 0)
            {
                inact = true;
            }
             

            // sVecs was reset just above, so every call rebuilds this frame's sculpt vector. The
            // rebuild flag starts from the current activity, and an inactive vertex also loses its
            // stored paint vector.
            if (activeRange[i] > 0) {
                rebuildFlags[i] = 1;
            } else {
                paintVecs[i] = new Vector3(0, 0, 0);
                rebuildFlags[i] = 0;
            }

            for (int m = 0; m < count; m++) {
                // At most 25 samples are used. Later samples are skipped without touching their
                // distSamples entries.
                if (m >= 25) {
                    continue;
                }

                float dist = Vector3.Distance(vert, mouseSamples[m]);
                // Outside the radius the sample is marked -1 and contributes nothing.
                if (dist >= length) {
                    distSamples[i, m] = -1f;
                    continue;
                }

                distSamples[i, m] = dist;

                // =========================================
                // FLAT PAINT SURFACE
                // =========================================
                if (keys[m] == 0 || keys[m] == 1) {
                    // Key 0 paints activity in and key 1 erases it, using a cubic falloff divided
                    // by 5. At half the radius the strength is 0.5³/5 = 0.025, and at the cursor
                    // it is 0.2.
                    float normDist = dist / length;          // 0 at cursor, 1 at radius edge

                    // unify strength: 0 at edge, 1 at center
                    float strength = 1f - normDist;
                    strength = (strength * strength * strength) / 5f;

                    if (keys[m] == 1) {
                        strength *= -1f;
                    }

                    // Activity is clamped to [0,1]. Reaching zero also clears the rebuild flag, so
                    // a fully erased vertex is not rebuilt unless a later sample sets the flag
                    // again.
                    activeRange[i] += strength;
                    rebuildFlags[i] = 1;
                    if (activeRange[i] < 0) {
                        activeRange[i] = 0;
                        rebuildFlags[i] = 0;
                    }
                    if (activeRange[i] > 1) {
                        activeRange[i] = 1;
                    }



                    // inactivity 
                    //inactivity logic addition
                    if (inact) {
                        // From the second sample on, key 0 adds 0.05 of the stroke direction
                        // between consecutive samples, fading linearly to zero at the radius edge.
                        // A direction whose normalised length is zero or NaN is dropped.
                        if (keys[m] == 0 && keys[m] != 1) {
                            // Optional: directional inactivity energy from movement
                            if (m - 1 >= 0)
                            {
                                Vector3 moveDir = mouseSamples[m] - mouseSamples[m-1];
                                moveDir = Vector3.Normalize(moveDir);
                                if (moveDir.Length > 0 && !float.IsNaN(moveDir.Length)){
                                    paintVecs[i] += moveDir * 0.05f * (1.0f - (dist/length));
                                }
                            }
                            
                        }


                        // inversion
                            if (keys.Length == 1 && userParams[7] == 1)
                            {
                            // get movement direction
                            Vector3 moveDir = mouseSamples[0] - mouseSamples[1];

                            // When keys holds exactly one entry and [7]==1, the direction runs
                            // from sample 1 toward sample 0, with the same 0.05 linear falloff.
                            moveDir = Vector3.Normalize(moveDir);
                            if (moveDir.Length > 0 && !float.IsNaN(moveDir.Length)) {
                                paintVecs[i] += moveDir * 0.05f * (1.0f - (dist/length));
                            }
                        }
                    }
                    

                    
                    
                } // end of surface paint if

                // =========================================
                // ORIGINAL VERT PAINT
                // =========================================
                if (keys[m] == 5)
                {
                    // Key 5 pulls the vertex back toward its original position with a smoothstep
                    // falloff (3s² − 2s³). At the cursor it covers 5% of the gap; at half the
                    // radius s=0.5 gives 0.5, so the pull covers 2.5%.
                    float normDist = dist / (length * 1);          // 0 at cursor, 1 at radius edge
                    float strength = 1f - normDist;
                    strength = strength * strength * (3f - 2f * strength);

                    Vector3 attract = originalVerts[i] - verts[i];
                    attract *= 0.05f * strength;

                    if (attract.Length > 0)
                    {
                        sVecs[i] += attract;
                    }

                    rebuildFlags[i] = 1;
                }

                    // Key 2 pulls the vertex toward its neighbour average. The pull is halved and
                    // scaled by a linear falloff divided by s1 = max(1, 5/[3]).
                    if (keys[m] == 2) {
                    // =========================================
                    // TOPOLOGY SMOOTHING STRETCH TOOL
                    // =========================================
                    Vector3 vertSum = new Vector3(0, 0, 0);

                    int tFaces = topoCount[i];
                    for (int f = 0; f < tFaces; f++) {

                        int idx = topology[i, f];
                        if (idx == -1)      // the buffer was not filled all the way
                            break;

                        vertSum += verts[idx];
                    }

                    if (tFaces > 0) {
                        vertSum /= (float)tFaces;
                    } else {
                        // With no neighbours the average is the vertex itself, so the pull is
                        // zero.
                        vertSum = verts[i];
                    }

                    // Vector to the vertex baseline
                    Vector3 sVec = vertSum - verts[i];

                
                    // evaluate strength curve between control points
                    float s1 = 5 / stretchSmooth;
                    // Example: [3]=2 gives s1=2.5, and [3]=10 gives 0.5, which is clamped to 1. A
                    // larger [3] therefore stretches harder, up to the clamp. [3]=0 makes s1
                    // infinite in float arithmetic, so the strength becomes 0.
                    if (s1 < 1)
                    {
                        s1 = 1;
                    }


                    float stretchStrength = (1.0f - (dist / length)) / s1;


                    sVec = (sVec / 2) * stretchStrength;


                    if (sculpting)
                    {
                        // only move if in the lasso
                        float borderStrength = borderRange[i];
                        // When sculpting, the vector scales with borderRange/[1], capped at 1. A
                        // range of 1 with [1]=4 keeps a quarter, and any range above [1] keeps all
                        // of it.
                        if (borderStrength > activeLength)
                        {
                            borderStrength = 1;
                        }
                        else
                        {
                            borderStrength /= activeLength;
                        }
                        sVec = sVec * borderStrength;

                    }
                    


                    // Key 2 assigns rather than adds. A later key-2 sample therefore replaces what
                    // earlier samples left in sVecs during this call, while keys 3, 4 and 5
                    // accumulate.
                    sVecs[i] = sVec;
                    rebuildFlags[i] = 1;
                }
                
                // =========================================
                // LAPLACIAN STRETCH TOOL
                // =========================================
                if (keys[m] == 3 || keys[m] == 4) 
                {
                    // Keys 3 and 4 push along this sample's camera vector, with a cubic falloff
                    // divided by 8 and scaled by [3]. Key 3 pushes the opposite way. At the cursor
                    // with [3]=1, the push is 0.125 of the camera vector.
                    Vector3 normal = camVecs[m];

                    float normDist = dist / length;          // 0 at cursor, 1 at radius edge

                    // unify strength: 0 at edge, 1 at center
                    float strength = 1f - normDist;
                    strength = (strength * strength * strength) / 8f;

                    if (keys[m] == 3) {
                        strength *= -1f;
                    }

                    Vector3 sVec = strength * normal;

                    sVec *= stretchSmooth;



                    if (sculpting)
                    {
                        // only move if in the lasso
                        float borderStrength = borderRange[i];
                        // This uses the same border scaling as the key-2 branch.
                        if (borderStrength > activeLength)
                        {
                            borderStrength = 1;
                        }
                        else
                        {
                            borderStrength /= activeLength;
                        }
                        sVec = sVec * borderStrength;

                    }


                    sVecs[i] += sVec;
                    rebuildFlags[i] = 1;
                }


            } // end of sample loop
        }

        /// <summary>
        /// For each sample i, collects vertex indices j whose flags[j, i] is true. The incoming
        /// mouseIndices is replaced, not filled. flags must have at least vertCount rows and
        /// samples.Count columns.
        /// </summary>
        public static List<int>[] processIndices(int vertCount, List<int>[] mouseIndices, bool[,] flags, List<Point3d> samples)
        {
            // make arrays for store the selected verts 
            mouseIndices = new List<int>[samples.Count];



            for (int i = 0; i < samples.Count; i++)
            {
                // get the mouse indices list set up
                mouseIndices[i] = new List<int>();

                // Split the work into chunks (one per thread)
                int numThreads = 32; // Adjust based on your CPU
                List<int>[] localFaceBuckets = new List<int>[numThreads];

                for (int t = 0; t < numThreads; t++)
                {
                    localFaceBuckets[t] = new List<int>();
                }


                int searchCount = vertCount;


                // Parallel loop using Task.Parallel.For
                Parallel.For(0, numThreads, t =>
                {
                    // Chunk t covers [t·n/32, (t+1)·n/32). With n=100, chunk 0 is 0..2 and chunk 1
                    // is 3..5, and when n is below 32 some chunks are empty. The products stay
                    // within int only for vertCount up to int.MaxValue/32.
                    int start = (t * searchCount) / numThreads;
                    int end = ((t + 1) * searchCount) / numThreads;

                    // Each task writes only its own list, so no locking is needed.
                    List<int> localBucket = localFaceBuckets[t];  // Thread-local list

                    // Each chunk stops at its first false flag, so it keeps only the run of true
                    // flags from its own start. If the true flags form a prefix, the merged result
                    // is exactly that prefix.
                    for (int j = start; j < end; j++)
                    {
                        // if we reached the end of the trues, short circuit
                        if (!flags[j, i])
                        {
                            break;

                        }

                        localBucket.Add(j);
                    }
                });

                // Combine results from all threads
                for (int t = 0; t < numThreads; t++)
                {
                    // Merging in chunk order keeps the indices in ascending order.
                    mouseIndices[i].AddRange(localFaceBuckets[t]);
                }
            }

            return mouseIndices;
        }
    
    }
    
}
