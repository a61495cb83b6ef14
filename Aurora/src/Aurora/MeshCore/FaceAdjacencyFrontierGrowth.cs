/*
 * Grows a triangle mesh held in a FaceAdjacencyRuntime by one append pass over its open edges,
 * then reports whether the result stays consistent. All writes go to a DeepClone of the source.
 * ProbeAppendOnly snapshots the current frontier list and calls TryAppendBoundaryTriangle once per
 * entry, which hangs a new triangle off that open edge. It then rebuilds the frontier list, the
 * face and vertex flags and the normals from the adjacency arrays. Finally it builds a dense
 * preview and a Rhino mesh and checks them, the adjacency links and the frontier count against
 * fresh recounts. Edge slot k runs from corner k to corner k+1, and a negative neighbor index
 * marks an open edge.
 */
using System;
using System.Linq;
using PainterlyExpansion.PainterlyTypes;
using Rhino.Geometry;

namespace Aurora.MeshCore
{
    public static class FaceAdjacencyFrontierGrowth
    {
        /// <summary>
        /// Only a null source throws; every other problem is reported through the returned report.
        /// All three out values are assigned on both paths. A negative growthBudget becomes 0, so
        /// when a frontier exists nothing is appended and MutationProbeReady ends false.
        /// </summary>
        public static FaceAdjacencyFrontierGrowthReport ProbeAppendOnly(
            FaceAdjacencyRuntime source,
            int growthBudget,
            float edgeLengthFactor,
            out FaceAdjacencyRuntime grownRuntime,
            out FaceAdjacencyDensePreview grownPreview,
            out Mesh grownExport)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            // From here on, source is only read; every change goes into this clone.
            grownRuntime = source.DeepClone();
            grownPreview = null;
            grownExport = null;

            var report = new FaceAdjacencyFrontierGrowthReport
            {
                Success = true,
                GrowthBudget = Math.Max(0, growthBudget),
                FaceCountBefore = source.FaceWritePtr,
                VertexCountBefore = source.VertexWritePtr,
                FrontierBefore = source.FrontierWritePtr
            };

            // With no open edges there is nothing to grow from. The clone is exported unchanged,
            // the adjacency and frontier parity flags are set true without checking, and readiness
            // rests only on the export being valid.
            if (source.FrontierWritePtr <= 0)
            {
                report.SkippedNoBoundary = true;
                report.FaceCountAfter = grownRuntime.FaceWritePtr;
                report.VertexCountAfter = grownRuntime.VertexWritePtr;
                report.FrontierAfter = grownRuntime.FrontierWritePtr;
                report.AdjacencyParity = true;
                report.FrontierParity = true;
                report.FrontierExpected = grownRuntime.FrontierWritePtr;
                grownPreview = grownRuntime.BuildDensePreview();
                grownExport = grownRuntime.ToRhinoMesh();
                // On this path the preview check compares triangle count with live faces only,
                // without the three-vertices-per-triangle check used after a real pass.
                report.PreviewCountParity = grownPreview != null && grownPreview.TriangleCount == CountLiveFaces(grownRuntime);
                report.ExportCountParity = grownExport != null && grownExport.Faces.Count == CountLiveFaces(grownRuntime) && grownExport.Vertices.Count == grownRuntime.VertexWritePtr;
                report.ExportValid = grownExport != null && grownExport.IsValid;
                report.MutationProbeReady = report.ExportValid;
                report.Messages.Add("Skipped append probe because the runtime has no boundary/frontier edges.");
                return report;
            }

            // Example: a budget of 10 with 4 frontier entries tries all 4, while a budget of 2
            // with 4 entries tries only the first 2 in list order.
            int appendBudget = Math.Min(report.GrowthBudget, source.FrontierWritePtr);
            // The entries are copied from source before any append. Triangles created in this pass
            // are therefore not extended in the same pass, and rebuilding the clone's frontier
            // arrays afterwards cannot disturb the loop.
            var frontierFaceIndices = new int[appendBudget];
            var frontierEdgeSlots = new byte[appendBudget];
            Array.Copy(source.FrontierFaceIndices, frontierFaceIndices, appendBudget);
            Array.Copy(source.FrontierEdgeSlots, frontierEdgeSlots, appendBudget);

            // Each successful append adds exactly one face and one vertex, hence the paired
            // counters. A failure message is kept only while fewer than six messages exist, so a
            // long run of failures does not flood the report.
            for (int i = 0; i < appendBudget; i++)
            {
                report.AttemptedEdges++;
                string message;
                if (TryAppendBoundaryTriangle(grownRuntime, frontierFaceIndices[i], frontierEdgeSlots[i], edgeLengthFactor, out message))
                {
                    report.AppendedFaces++;
                    report.AppendedVertices++;
                }
                else if (!string.IsNullOrWhiteSpace(message) && report.Messages.Count < 6)
                {
                    report.Messages.Add(message);
                }
            }

            // Order matters here. The frontier list and the flags are derived from the adjacency
            // links the appends changed, and normals are recomputed before preview and export so
            // both see the new geometry.
            RebuildFrontier(grownRuntime);
            RefreshBoundaryAndFrontierFlags(grownRuntime);
            RecomputeNormals(grownRuntime);

            grownPreview = grownRuntime.BuildDensePreview();
            grownExport = grownRuntime.ToRhinoMesh();

            report.FaceCountAfter = grownRuntime.FaceWritePtr;
            report.VertexCountAfter = grownRuntime.VertexWritePtr;
            report.FrontierAfter = grownRuntime.FrontierWritePtr;

            bool adjacencyOk;
            int invalidAdjacencyCount;
            // The checks below recount from the arrays rather than trusting the write pointers and
            // counters kept during the pass.
            ValidateAdjacency(grownRuntime, out invalidAdjacencyCount, out adjacencyOk);
            int expectedFrontier = CountBoundaryEdges(grownRuntime);
            int liveFacesAfter = CountLiveFaces(grownRuntime);

            report.InvalidAdjacencyCount = invalidAdjacencyCount;
            report.AdjacencyParity = adjacencyOk;
            report.FrontierExpected = expectedFrontier;
            // This is false when RebuildFrontier stopped at FrontierCapacity, because
            // CountBoundaryEdges has no such cap.
            report.FrontierParity = expectedFrontier == grownRuntime.FrontierWritePtr;
            // The dense preview is expected to hold three unshared vertices per live triangle; for
            // example, 12 live faces give 12 triangles and 36 vertices. The export instead keeps
            // every vertex slot below VertexWritePtr, including vertices that only dead faces use.
            report.PreviewCountParity = grownPreview != null &&
                grownPreview.TriangleCount == liveFacesAfter &&
                grownPreview.VertexCount == liveFacesAfter * 3;
            report.ExportCountParity = grownExport != null &&
                grownExport.Faces.Count == liveFacesAfter &&
                grownExport.Vertices.Count == grownRuntime.VertexWritePtr;
            report.ExportValid = grownExport != null && grownExport.IsValid;
            // SkippedNoBoundary is false on this path, so readiness also needs at least one
            // successful append.
            report.MutationProbeReady =
                report.Success &&
                report.AdjacencyParity &&
                report.FrontierParity &&
                report.PreviewCountParity &&
                report.ExportCountParity &&
                report.ExportValid &&
                (report.AppendedFaces > 0 || report.SkippedNoBoundary);

            if (report.AppendedFaces == 0)
            {
                report.Messages.Add("No append operations succeeded during the frontier growth probe.");
            }

            return report;
        }

        /// <summary>
        /// Adds one triangle on a single open edge of parentFaceIndex and links it to the parent in
        /// both directions. All checks run before any array write, so a rejected edge returns false
        /// with a reason and leaves the runtime unchanged.
        /// </summary>
        private static bool TryAppendBoundaryTriangle(
            FaceAdjacencyRuntime runtime,
            int parentFaceIndex,
            byte parentEdgeSlot,
            float edgeLengthFactor,
            out string message)
        {
            message = null;

            if (parentFaceIndex < 0 || parentFaceIndex >= runtime.FaceWritePtr)
            {
                message = "Skipped invalid frontier face index.";
                return false;
            }

            if (parentEdgeSlot > 2)
            {
                message = "Skipped invalid frontier edge slot.";
                return false;
            }

            // A frontier entry can be stale: an earlier append in the same pass, or a duplicate
            // entry, may already have closed this edge.
            if (GetAdjacentFace(runtime, parentFaceIndex, parentEdgeSlot) >= 0)
            {
                message = "Skipped frontier edge because it is no longer on the boundary.";
                return false;
            }

            // Both the face arrays and the vertex arrays need one free slot, since every append
            // takes one of each.
            if (runtime.FaceWritePtr >= runtime.FaceCapacity || runtime.VertexWritePtr >= runtime.VertexCapacity)
            {
                message = "Skipped append because runtime capacity was exhausted.";
                return false;
            }

            // Edge slot k spans corners k and k+1, and corner k+2 is the apex opposite the edge;
            // for example, slot 2 spans C to A with apex B.
            int parentA = GetFaceVertex(runtime, parentFaceIndex, parentEdgeSlot);
            int parentB = GetFaceVertex(runtime, parentFaceIndex, (parentEdgeSlot + 1) % 3);
            int apex = GetFaceVertex(runtime, parentFaceIndex, (parentEdgeSlot + 2) % 3);

            Vector3 a = runtime.VertexPositions[parentA];
            Vector3 b = runtime.VertexPositions[parentB];
            Vector3 apexPosition = runtime.VertexPositions[apex];
            Vector3 midpoint = (a + b) * 0.5f;
            Vector3 edge = b - a;
            float edgeLength = Vector3.Magnitude(edge);
            if (edgeLength <= 1e-6f)
            {
                message = "Skipped append because the boundary edge length was too small.";
                return false;
            }

            // The outward direction points from the apex toward the edge midpoint, away from the
            // parent. Example: edge (0,0,0) to (2,0,0) with apex (1,1,0) gives midpoint (1,0,0)
            // and outward (0,-1,0).
            Vector3 outward = SafeNormalize((apexPosition - midpoint) * -1f, new Vector3(0f, 0f, 0f));
            // When the apex lies on the midpoint, the parent is flat. The direction then falls
            // back to the edge crossed with the parent's stored normal, which is perpendicular to
            // both.
            if (Vector3.Magnitude(outward) <= 1e-6f)
            {
                Vector3 faceNormal = parentFaceIndex < runtime.FaceNormals.Length ? runtime.FaceNormals[parentFaceIndex] : new Vector3(0f, 0f, 1f);
                outward = SafeNormalize(Vector3.Cross(edge, faceNormal), new Vector3(0f, 0f, 0f));
            }

            // Both attempts can yield zero, for instance when the stored normal is zero or
            // parallel to the edge.
            if (Vector3.Magnitude(outward) <= 1e-6f)
            {
                message = "Skipped append because a stable outward direction could not be computed.";
                return false;
            }

            int newVertex = runtime.VertexWritePtr;
            int newFace = runtime.FaceWritePtr;
            // The new vertex sits edgeLength * edgeLengthFactor past the midpoint, with a minimum
            // distance of 1e-4. Continuing the example with a factor of 0.5 gives distance 1 and
            // position (1,-1,0); a zero or negative factor gives the 1e-4 minimum.
            Vector3 newPosition = midpoint + outward * Math.Max(edgeLength * edgeLengthFactor, 1e-4f);

            runtime.VertexPositions[newVertex] = newPosition;
            // Normal, activity and generation are inherited from the parent, with defaults when
            // the parent index lies beyond those arrays. RecomputeNormals replaces the normals
            // after the pass.
            runtime.VertexNormals[newVertex] = parentFaceIndex < runtime.FaceNormals.Length ? runtime.FaceNormals[parentFaceIndex] : new Vector3(0f, 0f, 1f);
            runtime.VertexFrontierNormals[newVertex] = runtime.VertexNormals[newVertex];
            runtime.VertexActivity[newVertex] = parentFaceIndex < runtime.FaceActivity.Length ? runtime.FaceActivity[parentFaceIndex] : 0f;
            runtime.VertexFlags[newVertex] = (ushort)FaceAdjacencyVertexFlags.BoundaryTouching;
            runtime.VertexSeedFace[newVertex] = newFace;
            // The new vertex is recorded as corner C, index 2, of the new face.
            runtime.VertexSeedCorner[newVertex] = 2;

            // Writing the shared edge as B to A, the reverse of the parent's A to B, winds the new
            // face the same way as the parent. It also places the shared edge in the new face's
            // slot 0.
            runtime.FaceVertexA[newFace] = parentB;
            runtime.FaceVertexB[newFace] = parentA;
            runtime.FaceVertexC[newFace] = newVertex;
            // Slot 0 links back to the parent, whose matching slot is parentEdgeSlot. The two new
            // open edges get no neighbor and an edge slot value of 3, outside the 0 to 2 range.
            runtime.AdjFace0[newFace] = parentFaceIndex;
            runtime.AdjFace1[newFace] = -1;
            runtime.AdjFace2[newFace] = -1;
            runtime.AdjacentEdgeSlotsPacked[newFace] = GPUFace.PackAdjacentEdgeSlots(parentEdgeSlot, 3, 3);
            runtime.FaceFlags[newFace] = (ushort)(FaceAdjacencyFaceFlags.Frontier | FaceAdjacencyFaceFlags.BoundaryTouching);
            // Generation is one more than the parent's and saturates at 255, so the byte cannot
            // wrap.
            runtime.FaceGeneration[newFace] = (byte)Math.Min(255, (parentFaceIndex < runtime.FaceGeneration.Length ? runtime.FaceGeneration[parentFaceIndex] : 0) + 1);
            runtime.FaceActivity[newFace] = parentFaceIndex < runtime.FaceActivity.Length ? runtime.FaceActivity[parentFaceIndex] : 0f;
            runtime.FaceNormals[newFace] = parentFaceIndex < runtime.FaceNormals.Length ? runtime.FaceNormals[parentFaceIndex] : new Vector3(0f, 0f, 1f);

            // This is the reverse link: the parent's edge now names the new face and its slot 0,
            // so ValidateAdjacency's reciprocal check holds from both sides.
            SetAdjacentFace(runtime, parentFaceIndex, parentEdgeSlot, newFace);
            SetAdjacentEdgeSlot(runtime, parentFaceIndex, parentEdgeSlot, 0);

            // The write pointers advance only after every slot is filled. FaceCount and
            // VertexCount can only rise here, never fall.
            runtime.FaceWritePtr++;
            runtime.VertexWritePtr++;
            runtime.FaceCount = Math.Max(runtime.FaceCount, runtime.FaceWritePtr);
            runtime.VertexCount = Math.Max(runtime.VertexCount, runtime.VertexWritePtr);

            return true;
        }

        /// <summary>
        /// Replaces the frontier list with every open edge of every live face, in face order and
        /// then slot order, so stale entries from before the pass disappear. Once FrontierCapacity
        /// entries are stored, further open edges are left out, and FrontierWritePtr then falls
        /// short of CountBoundaryEdges.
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
                    // The stored direction points from the opposite corner through the edge
                    // midpoint, the same direction TryAppendBoundaryTriangle uses to place new
                    // vertices.
                    runtime.FrontierGrowthDirections[frontierCount] = ComputeFrontierDirection(runtime, faceIndex, edgeSlot);
                    frontierCount++;
                }
            }

            runtime.FrontierWritePtr = frontierCount;
            runtime.FrontierEdgeCount = frontierCount;
        }

        /// <summary>
        /// Recomputes boundary and frontier flags from adjacency alone, so it must run after links
        /// change. Vertex BoundaryTouching is first cleared everywhere, then set on both endpoints
        /// of each open edge of a live face, which also covers vertices the appends did not touch.
        /// </summary>
        private static void RefreshBoundaryAndFrontierFlags(FaceAdjacencyRuntime runtime)
        {
            for (int v = 0; v < runtime.VertexWritePtr; v++)
            {
                runtime.VertexFlags[v] = (ushort)(runtime.VertexFlags[v] & ~(ushort)(FaceAdjacencyVertexFlags.BoundaryTouching));
            }

            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                var flags = (FaceAdjacencyFaceFlags)runtime.FaceFlags[faceIndex];
                flags &= ~(FaceAdjacencyFaceFlags.Frontier | FaceAdjacencyFaceFlags.BoundaryTouching);
                // Dead faces lose Frontier and BoundaryTouching but keep their other bits, and
                // their vertices are not marked.
                if ((flags & FaceAdjacencyFaceFlags.Dead) != 0)
                {
                    runtime.FaceFlags[faceIndex] = (ushort)flags;
                    continue;
                }

                bool boundaryTouching = false;
                for (byte edgeSlot = 0; edgeSlot < 3; edgeSlot++)
                {
                    if (GetAdjacentFace(runtime, faceIndex, edgeSlot) >= 0) continue;
                    boundaryTouching = true;
                    int v0 = GetFaceVertex(runtime, faceIndex, edgeSlot);
                    int v1 = GetFaceVertex(runtime, faceIndex, (edgeSlot + 1) % 3);
                    runtime.VertexFlags[v0] = (ushort)(runtime.VertexFlags[v0] | (ushort)FaceAdjacencyVertexFlags.BoundaryTouching);
                    runtime.VertexFlags[v1] = (ushort)(runtime.VertexFlags[v1] | (ushort)FaceAdjacencyVertexFlags.BoundaryTouching);
                }

                if (boundaryTouching)
                {
                    flags |= FaceAdjacencyFaceFlags.BoundaryTouching;
                }

                // Only boundary faces with an index above InteriorWatermark become Frontier. Every
                // other live face, including boundary faces at or below the watermark, gets
                // Interior. Interior is never cleared here, so a face that already has it keeps it
                // even when it also gains Frontier.
                if (faceIndex > runtime.InteriorWatermark && boundaryTouching)
                {
                    flags |= FaceAdjacencyFaceFlags.Frontier;
                }
                else if ((flags & FaceAdjacencyFaceFlags.Interior) == 0)
                {
                    flags |= FaceAdjacencyFaceFlags.Interior;
                }

                runtime.FaceFlags[faceIndex] = (ushort)flags;
            }
        }

        /// <summary>
        /// Face normals are the normalized cross product of B−A and C−A, with +Z for a degenerate
        /// face. Vertex normals are the plain average of the normals of live faces using that
        /// vertex, not weighted by area. Vertices used by no live face get +Z, and dead faces keep
        /// their old normal.
        /// </summary>
        private static void RecomputeNormals(FaceAdjacencyRuntime runtime)
        {
            var sums = new Vector3[runtime.VertexWritePtr];
            var counts = new int[runtime.VertexWritePtr];

            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0) continue;

                int a = runtime.FaceVertexA[faceIndex];
                int b = runtime.FaceVertexB[faceIndex];
                int c = runtime.FaceVertexC[faceIndex];
                Vector3 positionA = runtime.VertexPositions[a];
                Vector3 positionB = runtime.VertexPositions[b];
                Vector3 positionC = runtime.VertexPositions[c];
                Vector3 faceNormal = SafeNormalize(Vector3.Cross(positionB - positionA, positionC - positionA), new Vector3(0f, 0f, 1f));

                runtime.FaceNormals[faceIndex] = faceNormal;
                sums[a] += faceNormal;
                sums[b] += faceNormal;
                sums[c] += faceNormal;
                counts[a]++;
                counts[b]++;
                counts[c]++;
            }

            for (int vertexIndex = 0; vertexIndex < runtime.VertexWritePtr; vertexIndex++)
            {
                runtime.VertexNormals[vertexIndex] = counts[vertexIndex] > 0
                    ? SafeNormalize(sums[vertexIndex] / counts[vertexIndex], new Vector3(0f, 0f, 1f))
                    : new Vector3(0f, 0f, 1f);
                // Frontier normals are reset to match, overwriting any separate value set earlier,
                // including the one TryAppendBoundaryTriangle wrote.
                runtime.VertexFrontierNormals[vertexIndex] = runtime.VertexNormals[vertexIndex];
            }
        }

        /// <summary>
        /// Counts broken links among live faces: a neighbor index at or past FaceWritePtr, a stored
        /// neighbor edge slot of 3, or a neighbor whose matching slot does not point back. Example:
        /// if face 5 slot 1 names face 9 slot 0, then face 9's slot 0 must hold 5. Whether the
        /// neighbor is dead is not checked.
        /// </summary>
        private static void ValidateAdjacency(
            FaceAdjacencyRuntime runtime,
            out int invalidAdjacencyCount,
            out bool adjacencyOk)
        {
            invalidAdjacencyCount = 0;
            adjacencyOk = true;

            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0) continue;

                for (byte edgeSlot = 0; edgeSlot < 3; edgeSlot++)
                {
                    int neighborFace = GetAdjacentFace(runtime, faceIndex, edgeSlot);
                    if (neighborFace < 0) continue;

                    if (neighborFace >= runtime.FaceWritePtr)
                    {
                        invalidAdjacencyCount++;
                        adjacencyOk = false;
                        continue;
                    }

                    byte neighborEdgeSlot = GetAdjacentEdgeSlot(runtime, faceIndex, edgeSlot);
                    if (neighborEdgeSlot > 2)
                    {
                        invalidAdjacencyCount++;
                        adjacencyOk = false;
                        continue;
                    }

                    int reciprocalFace = GetAdjacentFace(runtime, neighborFace, neighborEdgeSlot);
                    if (reciprocalFace != faceIndex)
                    {
                        invalidAdjacencyCount++;
                        adjacencyOk = false;
                    }
                }
            }
        }

        /// <summary>
        /// Counts the same open edges RebuildFrontier collects, without its capacity cap, giving
        /// the expected frontier size.
        /// </summary>
        private static int CountBoundaryEdges(FaceAdjacencyRuntime runtime)
        {
            int count = 0;
            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) != 0) continue;
                for (byte edgeSlot = 0; edgeSlot < 3; edgeSlot++)
                {
                    if (GetAdjacentFace(runtime, faceIndex, edgeSlot) < 0)
                    {
                        count++;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// A face is live when its Dead flag is clear. Dead faces still occupy slots below
        /// FaceWritePtr, so this count can be less than FaceWritePtr.
        /// </summary>
        private static int CountLiveFaces(FaceAdjacencyRuntime runtime)
        {
            int count = 0;
            for (int faceIndex = 0; faceIndex < runtime.FaceWritePtr; faceIndex++)
            {
                if ((runtime.FaceFlags[faceIndex] & (ushort)FaceAdjacencyFaceFlags.Dead) == 0)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Returns a zero vector when both the midpoint direction and the cross-product fallback
        /// are degenerate.
        /// </summary>
        private static Vector3 ComputeFrontierDirection(FaceAdjacencyRuntime runtime, int faceIndex, byte edgeSlot)
        {
            int a = GetFaceVertex(runtime, faceIndex, edgeSlot);
            int b = GetFaceVertex(runtime, faceIndex, (edgeSlot + 1) % 3);
            int c = GetFaceVertex(runtime, faceIndex, (edgeSlot + 2) % 3);
            Vector3 direction = SafeNormalize((runtime.VertexPositions[a] + runtime.VertexPositions[b]) * 0.5f - runtime.VertexPositions[c], new Vector3(0f, 0f, 0f));

            if (Vector3.Magnitude(direction) <= 1e-6f)
            {
                Vector3 faceNormal = faceIndex < runtime.FaceNormals.Length ? runtime.FaceNormals[faceIndex] : new Vector3(0f, 0f, 1f);
                direction = SafeNormalize(Vector3.Cross(runtime.VertexPositions[b] - runtime.VertexPositions[a], faceNormal), new Vector3(0f, 0f, 0f));
            }

            return direction;
        }

        /// <summary>
        /// Corners 0, 1 and 2 map to vertices A, B and C; any other value throws.
        /// </summary>
        private static int GetFaceVertex(FaceAdjacencyRuntime runtime, int faceIndex, int corner)
        {
            switch (corner)
            {
                case 0: return runtime.FaceVertexA[faceIndex];
                case 1: return runtime.FaceVertexB[faceIndex];
                case 2: return runtime.FaceVertexC[faceIndex];
                default: throw new ArgumentOutOfRangeException(nameof(corner));
            }
        }

        /// <summary>
        /// A negative result means the edge is open; a slot outside 0 to 2 throws.
        /// </summary>
        private static int GetAdjacentFace(FaceAdjacencyRuntime runtime, int faceIndex, int edgeSlot)
        {
            switch (edgeSlot)
            {
                case 0: return runtime.AdjFace0[faceIndex];
                case 1: return runtime.AdjFace1[faceIndex];
                case 2: return runtime.AdjFace2[faceIndex];
                default: throw new ArgumentOutOfRangeException(nameof(edgeSlot));
            }
        }

        private static void SetAdjacentFace(FaceAdjacencyRuntime runtime, int faceIndex, int edgeSlot, int neighborFace)
        {
            switch (edgeSlot)
            {
                case 0: runtime.AdjFace0[faceIndex] = neighborFace; return;
                case 1: runtime.AdjFace1[faceIndex] = neighborFace; return;
                case 2: runtime.AdjFace2[faceIndex] = neighborFace; return;
                default: throw new ArgumentOutOfRangeException(nameof(edgeSlot));
            }
        }

        /// <summary>
        /// Each face packs three 2-bit neighbor edge slots, with slot k at bits 2k and 2k+1.
        /// Example: a packed value of 61 holds 1 in slot 0 and 3 in slots 1 and 2, and reading slot
        /// 1 gives (61 &gt;&gt; 2) &amp; 3 = 3.
        /// </summary>
        private static byte GetAdjacentEdgeSlot(FaceAdjacencyRuntime runtime, int faceIndex, int edgeSlot)
        {
            return (byte)((runtime.AdjacentEdgeSlotsPacked[faceIndex] >> (edgeSlot * 2)) & 0x3);
        }

        /// <summary>
        /// Clears the two bits of this slot and writes the low two bits of the new value, leaving
        /// the other slots untouched; values above 3 are truncated.
        /// </summary>
        private static void SetAdjacentEdgeSlot(FaceAdjacencyRuntime runtime, int faceIndex, int edgeSlot, byte adjacentEdgeSlot)
        {
            uint packed = runtime.AdjacentEdgeSlotsPacked[faceIndex];
            int bitOffset = edgeSlot * 2;
            runtime.AdjacentEdgeSlotsPacked[faceIndex] = (byte)((packed & ~(0x3u << bitOffset)) | ((uint)(adjacentEdgeSlot & 0x3) << bitOffset));
        }

        /// <summary>
        /// Returns the fallback for near-zero, NaN or infinite lengths. Callers pass zero when they
        /// need to detect failure, or +Z when they need a usable default.
        /// </summary>
        private static Vector3 SafeNormalize(Vector3 value, Vector3 fallback)
        {
            float magnitude = Vector3.Magnitude(value);
            if (magnitude <= 1e-12f || float.IsNaN(magnitude) || float.IsInfinity(magnitude))
            {
                return fallback;
            }

            return value / magnitude;
        }
    }
}
