/*
 * Subdivides interior triangles of a face-adjacency mesh runtime by inserting each triangle's
 * centroid and splitting it into three children, then rebuilds the derived state and reports
 * whether the result is consistent. ProbeCentroidRefine works on a deep clone of the input. It
 * picks up to a budget of fully interior live faces and passes each to TryCentroidRefine. That
 * step appends one vertex and three faces at the write pointers, marks the parent Dead and points
 * the three outer neighbors at the children. Afterwards the frontier list, the face and vertex
 * flags and the normals are rebuilt in that order, and the report checks adjacency symmetry,
 * frontier size and preview/export counts against the runtime arrays.
 */
using System;
using System.Collections.Generic;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;

namespace Aurora.MeshCore
{
    public static class FaceAdjacencyInteriorRefinement
    {
        /// <summary>
        /// All edits in this method go to refinedRuntime, the clone, while source is only read.
        /// Candidate indices are gathered from source but applied to the clone, which works because
        /// the clone starts with identical indices. A negative budget is clamped to 0 and leads to
        /// the skip path.
        /// </summary>
        public static FaceAdjacencyInteriorRefinementReport ProbeCentroidRefine(
            FaceAdjacencyRuntime source,
            int refinementBudget,
            out FaceAdjacencyRuntime refinedRuntime,
            out FaceAdjacencyDensePreview refinedPreview,
            out Mesh refinedExport)
        {
            if (source == null) throw new ArgumentNullException("source");

            refinedRuntime = source.DeepClone();
            refinedPreview = null;
            refinedExport = null;

            // The before-counts come from source. FaceSlotsBefore counts allocated slots including
            // Dead ones, while LiveFacesBefore excludes them.
            FaceAdjacencyInteriorRefinementReport report = new FaceAdjacencyInteriorRefinementReport
            {
                Success = true,
                RefinementBudget = Math.Max(0, refinementBudget),
                FaceSlotsBefore = source.FaceWritePtr,
                LiveFacesBefore = CountLiveFaces(source),
                VertexCountBefore = source.VertexWritePtr,
                FrontierBefore = source.FrontierWritePtr
            };

            // Candidates are fixed up front. Children appended during the loop are therefore not
            // refined in this call, even though TryCentroidRefine raises InteriorWatermark to
            // cover them.
            List<int> candidates = CollectInteriorCandidates(source, report.RefinementBudget);
            report.CandidateFaces = candidates.Count;
            // With nothing to refine, the clone matches source. The adjacency and frontier parity
            // flags are set directly instead of validated, and FrontierExpected simply mirrors the
            // current frontier size.
            if (candidates.Count == 0)
            {
                report.SkippedNoInterior = true;
                report.FaceSlotsAfter = refinedRuntime.FaceWritePtr;
                report.LiveFacesAfter = CountLiveFaces(refinedRuntime);
                report.VertexCountAfter = refinedRuntime.VertexWritePtr;
                report.FrontierAfter = refinedRuntime.FrontierWritePtr;
                report.AdjacencyParity = true;
                report.FrontierParity = true;
                report.FrontierExpected = refinedRuntime.FrontierWritePtr;
                refinedPreview = refinedRuntime.BuildDensePreview();
                refinedExport = refinedRuntime.ToRhinoMesh();
                // This parity check compares only the triangle count, not the preview vertex count
                // that the refined path also checks.
                report.PreviewCountParity = refinedPreview != null && refinedPreview.TriangleCount == report.LiveFacesAfter;
                report.ExportCountParity = refinedExport != null
                    && refinedExport.Faces.Count == report.LiveFacesAfter
                    && refinedExport.Vertices.Count == refinedRuntime.VertexWritePtr;
                report.ExportValid = refinedExport != null && refinedExport.IsValid;
                // Readiness here depends only on the export being valid, so a runtime with no
                // interior faces can still report ready.
                report.MutationProbeReady = report.ExportValid;
                report.Messages.Add("Skipped interior refinement probe because no valid interior faces were found.");
                return report;
            }

            // Refining one candidate redirects its neighbors to its children. A later candidate
            // that bordered it still has three non-negative neighbors, so it is refined as well,
            // and its outer edge then links to a child instead of the old parent.
            foreach (int parentFaceIndex in candidates)
            {
                string message;
                // Each success adds a net two live faces. For example, 10 live faces and 4
                // successes give 10 - 4 + 12 = 18 live faces.
                if (TryCentroidRefine(refinedRuntime, parentFaceIndex, out message))
                {
                    report.RefinedFaces++;
                    report.DeadParents++;
                    report.AppendedFaces += 3;
                    report.AppendedVertices += 1;
                }
                else if (!string.IsNullOrWhiteSpace(message) && report.Messages.Count < 6)
                {
                    report.Messages.Add(message);
                }
            }

            // Order matters here. RefreshBoundaryAndFrontierFlags reads the frontier list that
            // RebuildFrontier writes. RecomputeNormals replaces the inherited child normals before
            // the preview and export are built from them.
            RebuildFrontier(refinedRuntime);
            RefreshBoundaryAndFrontierFlags(refinedRuntime);
            RecomputeNormals(refinedRuntime);

            refinedPreview = refinedRuntime.BuildDensePreview();
            refinedExport = refinedRuntime.ToRhinoMesh();

            report.FaceSlotsAfter = refinedRuntime.FaceWritePtr;
            report.LiveFacesAfter = CountLiveFaces(refinedRuntime);
            report.VertexCountAfter = refinedRuntime.VertexWritePtr;
            report.FrontierAfter = refinedRuntime.FrontierWritePtr;

            int invalidAdjacencyCount;
            bool adjacencyOk;
            ValidateAdjacency(refinedRuntime, out invalidAdjacencyCount, out adjacencyOk);
            // CountBoundaryEdges counts every open edge without the FrontierCapacity cap that
            // RebuildFrontier applies, so FrontierParity is false whenever the frontier list was
            // truncated.
            int boundaryEdgeCount = CountBoundaryEdges(refinedRuntime);

            report.InvalidAdjacencyCount = invalidAdjacencyCount;
            report.AdjacencyParity = adjacencyOk;
            report.FrontierExpected = boundaryEdgeCount;
            report.FrontierParity = boundaryEdgeCount == refinedRuntime.FrontierWritePtr;
            // The preview is expected to hold three unshared vertices per live triangle, so 18
            // live faces give 54 preview vertices. The export must instead have exactly
            // VertexWritePtr vertices.
            report.PreviewCountParity = refinedPreview != null
                && refinedPreview.TriangleCount == report.LiveFacesAfter
                && refinedPreview.VertexCount == report.LiveFacesAfter * 3;
            report.ExportCountParity = refinedExport != null
                && refinedExport.Faces.Count == report.LiveFacesAfter
                && refinedExport.Vertices.Count == refinedRuntime.VertexWritePtr;
            report.ExportValid = refinedExport != null && refinedExport.IsValid;
            // SkippedNoInterior is always false on this path, so readiness here also requires at
            // least one successful refinement.
            report.MutationProbeReady = report.Success
                && report.AdjacencyParity
                && report.FrontierParity
                && report.PreviewCountParity
                && report.ExportCountParity
                && report.ExportValid
                && (report.RefinedFaces > 0 || report.SkippedNoInterior);

            if (report.RefinedFaces == 0)
            {
                report.Messages.Add("No interior faces were refined during the centroid refinement probe.");
            }

            return report;
        }

        /// <summary>
        /// Scans face slots in index order from 0 up to and including InteriorWatermark, and below
        /// FaceWritePtr. It keeps live faces that lack the Frontier flag and have all three
        /// adjacency slots set, stopping once budget entries are found. For example, FaceWritePtr
        /// 100 with InteriorWatermark 40 scans faces 0 to 40, and a watermark of -1 scans nothing.
        /// </summary>
        private static List<int> CollectInteriorCandidates(FaceAdjacencyRuntime runtime, int budget)
        {
            // The capacity is clamped because the List constructor throws on a negative capacity.
            List<int> candidates = new List<int>(Math.Max(0, budget));
            if (runtime == null || budget <= 0) return candidates;

            int limit = Math.Max(0, Math.Min(runtime.FaceWritePtr, runtime.InteriorWatermark + 1));
            for (int faceIndex = 0; faceIndex < limit && candidates.Count < budget; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0) continue;
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Frontier) != 0) continue;
                if (GetAdjacentFace(runtime, faceIndex, 0) < 0 ||
                    GetAdjacentFace(runtime, faceIndex, 1) < 0 ||
                    GetAdjacentFace(runtime, faceIndex, 2) < 0)
                {
                    continue;
                }
                candidates.Add(faceIndex);
            }

            return candidates;
        }

        /// <summary>
        /// Returns false with a message when the index is out of range, the face is Dead, there is
        /// no room for three more faces and one more vertex, or any edge is open. All of these
        /// checks run before anything is written, so a failure leaves the runtime unchanged.
        /// </summary>
        private static bool TryCentroidRefine(FaceAdjacencyRuntime runtime, int parentFaceIndex, out string message)
        {
            message = null;
            if (parentFaceIndex < 0 || parentFaceIndex >= runtime.FaceWritePtr)
            {
                message = "Skipped invalid interior face index.";
                return false;
            }

            if ((runtime.FaceFlags[parentFaceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0)
            {
                message = "Skipped dead face in interior refinement probe.";
                return false;
            }

            if (runtime.FaceWritePtr + 3 > runtime.FaceCapacity || runtime.VertexWritePtr + 1 > runtime.VertexCapacity)
            {
                message = "Skipped interior refinement because runtime capacity was exhausted.";
                return false;
            }

            int neighbor0 = GetAdjacentFace(runtime, parentFaceIndex, 0);
            int neighbor1 = GetAdjacentFace(runtime, parentFaceIndex, 1);
            int neighbor2 = GetAdjacentFace(runtime, parentFaceIndex, 2);
            if (neighbor0 < 0 || neighbor1 < 0 || neighbor2 < 0)
            {
                message = "Skipped interior refinement because the face is not fully interior.";
                return false;
            }

            // Each neighbor slot is the edge index, on the neighbor's side, that faces the parent.
            // The children keep it so the neighbor can later be pointed back at them.
            byte neighborSlot0 = GetAdjacentEdgeSlot(runtime, parentFaceIndex, 0);
            byte neighborSlot1 = GetAdjacentEdgeSlot(runtime, parentFaceIndex, 1);
            byte neighborSlot2 = GetAdjacentEdgeSlot(runtime, parentFaceIndex, 2);

            int vertexA = runtime.FaceVertexA[parentFaceIndex];
            int vertexB = runtime.FaceVertexB[parentFaceIndex];
            int vertexC = runtime.FaceVertexC[parentFaceIndex];

            Vector3 a = runtime.VertexPositions[vertexA];
            Vector3 b = runtime.VertexPositions[vertexB];
            Vector3 c = runtime.VertexPositions[vertexC];
            // For example, corners (0,0,0), (3,0,0) and (0,3,0) give the centroid (1,1,0).
            Vector3 centroid = (a + b + c) / 3f;

            // New items are written at the current write pointers, which advance only at the end,
            // after every array entry for them is filled.
            int newVertex = runtime.VertexWritePtr;
            int newFace0 = runtime.FaceWritePtr;
            int newFace1 = runtime.FaceWritePtr + 1;
            int newFace2 = runtime.FaceWritePtr + 2;

            runtime.VertexPositions[newVertex] = centroid;
            // Falls back to +Z when FaceNormals is shorter than the parent index. In
            // ProbeCentroidRefine these inherited values are later overwritten by
            // RecomputeNormals.
            Vector3 inheritedNormal = parentFaceIndex < runtime.FaceNormals.Length
                ? runtime.FaceNormals[parentFaceIndex]
                : new Vector3(0f, 0f, 1f);
            runtime.VertexNormals[newVertex] = inheritedNormal;
            runtime.VertexFrontierNormals[newVertex] = inheritedNormal;
            runtime.VertexActivity[newVertex] = parentFaceIndex < runtime.FaceActivity.Length ? runtime.FaceActivity[parentFaceIndex] : 0f;
            runtime.VertexFlags[newVertex] = 0;
            // The new vertex is corner C, index 2, of the first child, which is what the seed
            // corner of 2 records.
            runtime.VertexSeedFace[newVertex] = newFace0;
            runtime.VertexSeedCorner[newVertex] = 2;

            byte parentGeneration = parentFaceIndex < runtime.FaceGeneration.Length ? runtime.FaceGeneration[parentFaceIndex] : (byte)0;
            float parentActivity = parentFaceIndex < runtime.FaceActivity.Length ? runtime.FaceActivity[parentFaceIndex] : 0f;

            // Child k takes parent edge k (A-B, B-C, C-A) as its own edge 0 and the centroid as
            // corner C, so its winding matches the parent. Its edge 1 (second corner to centroid)
            // is shared with the next child's edge 2. Its edge 2 (centroid to first corner) is
            // shared with the previous child's edge 1, which is why the inner slots passed here
            // are 2 and 1.
            InitializeChild(runtime, newFace0, vertexA, vertexB, newVertex, neighbor0, neighborSlot0, newFace1, 2, newFace2, 1, parentGeneration, parentActivity, inheritedNormal);
            InitializeChild(runtime, newFace1, vertexB, vertexC, newVertex, neighbor1, neighborSlot1, newFace2, 2, newFace0, 1, parentGeneration, parentActivity, inheritedNormal);
            InitializeChild(runtime, newFace2, vertexC, vertexA, newVertex, neighbor2, neighborSlot2, newFace0, 2, newFace1, 1, parentGeneration, parentActivity, inheritedNormal);

            // Each outer neighbor's link now targets the matching child. Its stored back slot
            // becomes 0 because the shared edge is edge 0 of every child.
            SetAdjacentFace(runtime, neighbor0, neighborSlot0, newFace0);
            SetAdjacentEdgeSlot(runtime, neighbor0, neighborSlot0, 0);
            SetAdjacentFace(runtime, neighbor1, neighborSlot1, newFace1);
            SetAdjacentEdgeSlot(runtime, neighbor1, neighborSlot1, 0);
            SetAdjacentFace(runtime, neighbor2, neighborSlot2, newFace2);
            SetAdjacentEdgeSlot(runtime, neighbor2, neighborSlot2, 0);

            // The parent keeps its slot but is marked Dead with no neighbors. Its packed slots are
            // all set to 3, outside the valid 0..2 edge range.
            runtime.FaceFlags[parentFaceIndex] = (ushort)(runtime.FaceFlags[parentFaceIndex] | (ushort)FaceAdjacencyFaceFlags.Dead);
            runtime.AdjFace0[parentFaceIndex] = -1;
            runtime.AdjFace1[parentFaceIndex] = -1;
            runtime.AdjFace2[parentFaceIndex] = -1;
            runtime.AdjacentEdgeSlotsPacked[parentFaceIndex] = GPUFace.PackAdjacentEdgeSlots(3, 3, 3);

            // VertexCount and FaceCount only grow to meet the write pointers. Raising
            // InteriorWatermark to the last child puts the children inside the scan range of a
            // later CollectInteriorCandidates call.
            runtime.VertexWritePtr += 1;
            runtime.FaceWritePtr += 3;
            runtime.VertexCount = Math.Max(runtime.VertexCount, runtime.VertexWritePtr);
            runtime.FaceCount = Math.Max(runtime.FaceCount, runtime.FaceWritePtr);
            runtime.InteriorWatermark = Math.Max(runtime.InteriorWatermark, newFace2);
            return true;
        }

        /// <summary>
        /// Writes every per-face array for one child and replaces any previous flags with Interior
        /// alone; RefreshBoundaryAndFrontierFlags recomputes those flags later. Generation
        /// saturates at 255, so a parent at 7 gives 8 and a parent at 255 stays at 255.
        /// </summary>
        private static void InitializeChild(
            FaceAdjacencyRuntime runtime,
            int faceIndex,
            int a,
            int b,
            int c,
            int outerNeighborFace,
            byte outerNeighborSlot,
            int innerNeighbor1Face,
            byte innerNeighbor1Slot,
            int innerNeighbor2Face,
            byte innerNeighbor2Slot,
            byte parentGeneration,
            float parentActivity,
            Vector3 inheritedNormal)
        {
            runtime.FaceVertexA[faceIndex] = a;
            runtime.FaceVertexB[faceIndex] = b;
            runtime.FaceVertexC[faceIndex] = c;
            runtime.AdjFace0[faceIndex] = outerNeighborFace;
            runtime.AdjFace1[faceIndex] = innerNeighbor1Face;
            runtime.AdjFace2[faceIndex] = innerNeighbor2Face;
            runtime.AdjacentEdgeSlotsPacked[faceIndex] = GPUFace.PackAdjacentEdgeSlots(outerNeighborSlot, innerNeighbor1Slot, innerNeighbor2Slot);
            runtime.FaceFlags[faceIndex] = (ushort)FaceAdjacencyFaceFlags.Interior;
            runtime.FaceGeneration[faceIndex] = (byte)Math.Min(255, parentGeneration + 1);
            runtime.FaceActivity[faceIndex] = parentActivity;
            runtime.FaceNormals[faceIndex] = inheritedNormal;
        }

        /// <summary>
        /// Replaces the frontier list with one entry per open edge of each live face, in face order
        /// and then edge order, recording the face, the edge and an outward direction. Once
        /// FrontierCapacity entries exist, the break leaves only the current face's edge loop.
        /// Every later open edge hits it again, though, so FrontierWritePtr stops at the capacity.
        /// </summary>
        private static void RebuildFrontier(FaceAdjacencyRuntime runtime)
        {
            int frontierCount = 0;
            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0) continue;
                for (byte edgeSlot = 0; edgeSlot < 3; edgeSlot++)
                {
                    if (GetAdjacentFace(runtime, faceIndex, edgeSlot) >= 0) continue;
                    if (frontierCount >= runtime.FrontierCapacity) break;
                    runtime.FrontierFaceIndices[frontierCount] = faceIndex;
                    runtime.FrontierEdgeSlots[frontierCount] = edgeSlot;
                    // The fallback inside EstimateFrontierDirection reads FaceNormals. At this
                    // point those still hold the children's inherited normals, because
                    // RecomputeNormals runs afterwards.
                    runtime.FrontierGrowthDirections[frontierCount] = EstimateFrontierDirection(runtime, faceIndex, edgeSlot);
                    frontierCount++;
                }
            }

            runtime.FrontierWritePtr = frontierCount;
            runtime.FrontierEdgeCount = frontierCount;
        }

        /// <summary>
        /// Dead faces are reduced to the Dead flag alone. Live faces keep their unrelated flag bits
        /// and get Frontier plus BoundaryTouching if any edge is open, or Interior otherwise.
        /// Vertex flags are then rebuilt from the frontier list: both endpoints of each listed
        /// edge, corner k and corner k+1, get FrontierActive and BoundaryTouching.
        /// </summary>
        private static void RefreshBoundaryAndFrontierFlags(FaceAdjacencyRuntime runtime)
        {
            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                FaceAdjacencyFaceFlags existing = (FaceAdjacencyFaceFlags)runtime.FaceFlags[faceIndex];
                if ((existing & FaceAdjacencyFaceFlags.Dead) != 0)
                {
                    runtime.FaceFlags[faceIndex] = (ushort)FaceAdjacencyFaceFlags.Dead;
                    continue;
                }

                bool boundaryTouching = GetAdjacentFace(runtime, faceIndex, 0) < 0
                    || GetAdjacentFace(runtime, faceIndex, 1) < 0
                    || GetAdjacentFace(runtime, faceIndex, 2) < 0;

                existing &= ~(FaceAdjacencyFaceFlags.Frontier | FaceAdjacencyFaceFlags.Interior | FaceAdjacencyFaceFlags.BoundaryTouching);
                if (boundaryTouching)
                {
                    existing |= FaceAdjacencyFaceFlags.Frontier | FaceAdjacencyFaceFlags.BoundaryTouching;
                }
                else
                {
                    existing |= FaceAdjacencyFaceFlags.Interior;
                }

                runtime.FaceFlags[faceIndex] = (ushort)existing;
            }

            // The clear removes every vertex flag bit, not only the two set below. Open edges
            // dropped by the frontier capacity cap leave their vertices unflagged.
            Array.Clear(runtime.VertexFlags, 0, runtime.VertexFlags.Length);
            for (int slot = 0; slot < runtime.FrontierWritePtr; slot++)
            {
                int faceIndex = runtime.FrontierFaceIndices[slot];
                byte edgeSlot = runtime.FrontierEdgeSlots[slot];
                int a = GetFaceVertex(runtime, faceIndex, edgeSlot);
                int b = GetFaceVertex(runtime, faceIndex, (edgeSlot + 1) % 3);

                runtime.VertexFlags[a] = (ushort)(runtime.VertexFlags[a] | (ushort)FaceAdjacencyVertexFlags.FrontierActive | (ushort)FaceAdjacencyVertexFlags.BoundaryTouching);
                runtime.VertexFlags[b] = (ushort)(runtime.VertexFlags[b] | (ushort)FaceAdjacencyVertexFlags.FrontierActive | (ushort)FaceAdjacencyVertexFlags.BoundaryTouching);
            }
        }

        /// <summary>
        /// Face normals come from cross(B - A, C - A), and degenerate faces fall back to +Z. A
        /// vertex normal is the normalized sum of the unit normals of the live faces that use it,
        /// so each face counts equally whatever its area. Vertices with no live face end up +Z,
        /// entries at or past VertexWritePtr stay zero, and frontier normals are copied from the
        /// vertex normals.
        /// </summary>
        private static void RecomputeNormals(FaceAdjacencyRuntime runtime)
        {
            Array.Clear(runtime.VertexNormals, 0, runtime.VertexNormals.Length);
            Array.Clear(runtime.VertexFrontierNormals, 0, runtime.VertexFrontierNormals.Length);

            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0) continue;
                int a = runtime.FaceVertexA[faceIndex];
                int b = runtime.FaceVertexB[faceIndex];
                int c = runtime.FaceVertexC[faceIndex];
                Vector3 pa = runtime.VertexPositions[a];
                Vector3 pb = runtime.VertexPositions[b];
                Vector3 pc = runtime.VertexPositions[c];
                Vector3 normal = SafeNormalize(Vector3.Cross(pb - pa, pc - pa), new Vector3(0f, 0f, 1f));
                runtime.FaceNormals[faceIndex] = normal;
                runtime.VertexNormals[a] = runtime.VertexNormals[a] + normal;
                runtime.VertexNormals[b] = runtime.VertexNormals[b] + normal;
                runtime.VertexNormals[c] = runtime.VertexNormals[c] + normal;
            }

            for (int vertexIndex = 0; vertexIndex < runtime.VertexWritePtr; vertexIndex++)
            {
                runtime.VertexNormals[vertexIndex] = SafeNormalize(runtime.VertexNormals[vertexIndex], new Vector3(0f, 0f, 1f));
                runtime.VertexFrontierNormals[vertexIndex] = runtime.VertexNormals[vertexIndex];
            }
        }

        /// <summary>
        /// Treats edge slot k as corners k and k+1 and returns the unit vector from the opposite
        /// corner through the edge midpoint, pointing away from the face. For example, a=(0,0,0),
        /// b=(2,0,0) and c=(1,1,0) give the midpoint (1,0,0) and the direction (0,-1,0). If the
        /// opposite corner lies on the midpoint, the zero fallback switches to the face normal, and
        /// that ends at +Z if the normal is also unusable.
        /// </summary>
        private static Vector3 EstimateFrontierDirection(FaceAdjacencyRuntime runtime, int faceIndex, byte edgeSlot)
        {
            int aIndex = GetFaceVertex(runtime, faceIndex, edgeSlot);
            int bIndex = GetFaceVertex(runtime, faceIndex, (edgeSlot + 1) % 3);
            int cIndex = GetFaceVertex(runtime, faceIndex, (edgeSlot + 2) % 3);

            Vector3 a = runtime.VertexPositions[aIndex];
            Vector3 b = runtime.VertexPositions[bIndex];
            Vector3 c = runtime.VertexPositions[cIndex];
            Vector3 edgeMid = (a + b) / 2f;
            Vector3 outward = SafeNormalize((c - edgeMid) * -1f, new Vector3(0f, 0f, 0f));
            if (Vector3.Magnitude(outward) <= 0.000001f)
            {
                outward = SafeNormalize(faceIndex < runtime.FaceNormals.Length ? runtime.FaceNormals[faceIndex] : new Vector3(0f, 0f, 1f), new Vector3(0f, 0f, 1f));
            }
            return outward;
        }

        /// <summary>
        /// Counts open edges of live faces with no capacity limit, giving the expected frontier
        /// size.
        /// </summary>
        private static int CountBoundaryEdges(FaceAdjacencyRuntime runtime)
        {
            int count = 0;
            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0) continue;
                if (GetAdjacentFace(runtime, faceIndex, 0) < 0) count++;
                if (GetAdjacentFace(runtime, faceIndex, 1) < 0) count++;
                if (GetAdjacentFace(runtime, faceIndex, 2) < 0) count++;
            }
            return count;
        }

        /// <summary>
        /// Dead parents still occupy slots below FaceWritePtr, so this count can be below
        /// FaceWritePtr.
        /// </summary>
        private static int CountLiveFaces(FaceAdjacencyRuntime runtime)
        {
            int count = 0;
            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) == 0) count++;
            }
            return count;
        }

        /// <summary>
        /// For each link from a live face, the neighbor must be below FaceWritePtr and not Dead.
        /// The stored back slot must also be in 0..2, and the neighbor's link at that slot must
        /// point back. Negative links are open edges and are skipped, and each failing link adds
        /// one to the count.
        /// </summary>
        private static void ValidateAdjacency(FaceAdjacencyRuntime runtime, out int invalidAdjacencyCount, out bool adjacencyOk)
        {
            invalidAdjacencyCount = 0;
            adjacencyOk = true;

            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0) continue;
                for (byte edgeSlot = 0; edgeSlot < 3; edgeSlot++)
                {
                    int adjacentFace = GetAdjacentFace(runtime, faceIndex, edgeSlot);
                    if (adjacentFace < 0) continue;
                    if (adjacentFace >= runtime.FaceWritePtr || (runtime.FaceFlags[adjacentFace] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0)
                    {
                        invalidAdjacencyCount++;
                        adjacencyOk = false;
                        continue;
                    }
                    byte adjacentSlot = GetAdjacentEdgeSlot(runtime, faceIndex, edgeSlot);
                    if (adjacentSlot > 2 || GetAdjacentFace(runtime, adjacentFace, adjacentSlot) != faceIndex)
                    {
                        invalidAdjacencyCount++;
                        adjacencyOk = false;
                    }
                }
            }
        }

        /// <summary>
        /// A negative result means the edge is open; an edge slot outside 0..2 throws.
        /// </summary>
        private static int GetAdjacentFace(FaceAdjacencyRuntime runtime, int faceIndex, byte edgeSlot)
        {
            switch (edgeSlot)
            {
                case 0: return runtime.AdjFace0[faceIndex];
                case 1: return runtime.AdjFace1[faceIndex];
                case 2: return runtime.AdjFace2[faceIndex];
                default: throw new ArgumentOutOfRangeException("edgeSlot");
            }
        }

        private static void SetAdjacentFace(FaceAdjacencyRuntime runtime, int faceIndex, byte edgeSlot, int value)
        {
            switch (edgeSlot)
            {
                case 0: runtime.AdjFace0[faceIndex] = value; break;
                case 1: runtime.AdjFace1[faceIndex] = value; break;
                case 2: runtime.AdjFace2[faceIndex] = value; break;
                default: throw new ArgumentOutOfRangeException("edgeSlot");
            }
        }

        /// <summary>
        /// Slot k occupies bits 2k and 2k+1. For example, packed 36 (binary 100100) decodes to
        /// slots 0, 1 and 2.
        /// </summary>
        private static byte GetAdjacentEdgeSlot(FaceAdjacencyRuntime runtime, int faceIndex, byte edgeSlot)
        {
            return (byte)(((runtime.AdjacentEdgeSlotsPacked[faceIndex]) >> (edgeSlot * 2)) & 0x3);
        }

        /// <summary>
        /// Clears the two bits for edgeSlot and writes the low two bits of the new value, leaving
        /// the other slots intact. For example, setting edge 1 to 3 in packed 36 gives (36 &amp;
        /// ~12) | 12 = 44.
        /// </summary>
        private static void SetAdjacentEdgeSlot(FaceAdjacencyRuntime runtime, int faceIndex, byte edgeSlot, byte adjacentEdgeSlot)
        {
            byte packed = runtime.AdjacentEdgeSlotsPacked[faceIndex];
            int shift = edgeSlot * 2;
            packed = (byte)((packed & ~(0x3 << shift)) | ((adjacentEdgeSlot & 0x3) << shift));
            runtime.AdjacentEdgeSlotsPacked[faceIndex] = packed;
        }

        private static int GetFaceVertex(FaceAdjacencyRuntime runtime, int faceIndex, int slot)
        {
            switch (slot)
            {
                case 0: return runtime.FaceVertexA[faceIndex];
                case 1: return runtime.FaceVertexB[faceIndex];
                case 2: return runtime.FaceVertexC[faceIndex];
                default: throw new ArgumentOutOfRangeException("slot");
            }
        }

        /// <summary>
        /// Magnitudes at or below 1e-6 return the fallback instead of being divided by.
        /// </summary>
        private static Vector3 SafeNormalize(Vector3 value, Vector3 fallback)
        {
            float magnitude = Vector3.Magnitude(value);
            return magnitude <= 0.000001f ? fallback : value / magnitude;
        }
    }
}
