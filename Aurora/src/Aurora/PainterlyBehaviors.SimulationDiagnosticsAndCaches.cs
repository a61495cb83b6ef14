/*
 * Supports the simulation's reset and frame bookkeeping: per-frame stage timings, mesh audits
 * before a fast reset, throttled reset status messages, cache keys, and cached or warmed-up GPU
 * kernel objects. AuditMeshForFastReset sends large production meshes through an index-only pass.
 * That pass samples faces and escalates to the full parallel audit once a sampled face is tiny or
 * has a repeated index. Reset status posts share static throttle state that
 * ConfigureResetStatusChannel resets before ShouldEmitResetStatus and PostResetStatus read and
 * advance it. Kernel artifacts live in one static cache entry guarded by a lock, which
 * WarmResetGpuArtifacts reuses while the accelerator stays the same.
 */
namespace Aurora;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rhino.Geometry;
using ILGPU; // Required for ArrayView
using ILGPU.Runtime;
using ILGPU.Runtime.OpenCL;
using ILGPU.Runtime.Cuda;
using Aurora.PainterlyTypes;

using static System.Math;
using Point3f = Rhino.Geometry.Point3f;
using Point3d = Rhino.Geometry.Point3d;
using System.Diagnostics;
using PainterlyExpansion.PainterlyGPU;
using Aurora.MeshCore;
using PainterlyExpansion.PainterlyTypes;


public partial class PainterlyBehaviors : ghgl.GLShaderComponentBase
{
    public partial class AuroraSimulation
    {
        /// <summary>
        /// Appends one value to each per-vertex list (colour, activeRange, curvature, edgeRange)
        /// for the vertex at index RuntimeVertexCount - 1, averaging those lists over its connected
        /// vertices. The vertex needs at least one connected vertex, because the integer colour
        /// average divides by that count.
        /// </summary>
        public void InheritVals()
        {
            var vertexIndex = RuntimeVertexCount - 1;
            var connectedVertexCount = RuntimePainterlyMesh.Vertices.hostVertexTopology.Count[vertexIndex];
            // Counts above 16 are clamped, so only the first 16 topology slots are read. A vertex
            // with 20 neighbours averages slots 0 to 15.
            const int maximumConnectedVertices = 16;
            if (connectedVertexCount > maximumConnectedVertices)
            {
                connectedVertexCount = maximumConnectedVertices;
            }

            var connectedVertices = new int[connectedVertexCount];
            for (var i = 0; i < connectedVertexCount; i++)
            {
                connectedVertices[i] = RuntimePainterlyMesh.Vertices.hostVertexTopology.ConnectedVertices[vertexIndex, i];
            }

            double activeSum = 0;
            double edgeSum = 0;
            var curvatureSum = 0f;
            var color = System.Drawing.Color.Empty;
            var redSum = 0;
            var greenSum = 0;
            var blueSum = 0;

            for (var i = 0; i < connectedVertices.Length; i++)
            {
                activeSum += activeRange[connectedVertices[i]];
                edgeSum += edgeRange[connectedVertices[i]];
                curvatureSum += curvature[connectedVertices[i]];
                redSum += cols[connectedVertices[i]].R;
                greenSum += cols[connectedVertices[i]].G;
                blueSum += cols[connectedVertices[i]].B;
            }

            // Integer division truncates: reds of 10 and 11 sum to 21 and average to 10. Each
            // average stays within 0 to 255 because every input component does.
            redSum /= connectedVertices.Length;
            greenSum /= connectedVertices.Length;
            blueSum /= connectedVertices.Length;
            // The three-argument FromArgb gives an opaque colour (alpha 255).
            color = System.Drawing.Color.FromArgb(redSum, greenSum, blueSum);
            cols.Add(color);

            // The sums are kept as double and narrowed to float only when appended.
            activeSum /= connectedVertices.Length;
            curvatureSum /= connectedVertices.Length;
            activeRange.Add((float)activeSum);
            curvature.Add(curvatureSum);
            edgeSum /= connectedVertices.Length;
            edgeRange.Add((float)edgeSum);
        }

        /// <summary>
        /// Fills activeHE with every even half-edge index, giving one entry per half-edge pair.
        /// With 6 half-edges it holds 0, 2 and 4, matching the expected 3.
        /// </summary>
        private void EnsureLegacyActiveHalfEdges()
        {
            var halfEdgeCount = RuntimeHalfEdgeCount;
            var expectedPairCount = halfEdgeCount / 2;
            if (activeHE == null)
            {
                // Clamped at zero because a List throws on a negative capacity.
                activeHE = new List<int>(Math.Max(expectedPairCount, 0));
            }

            // Only the entry count is checked, so a list of the right length is kept as it is,
            // whatever indices it holds.
            if (activeHE.Count == expectedPairCount)
            {
                return;
            }

            activeHE.Clear();
            for (var halfEdgeIndex = 0; halfEdgeIndex < halfEdgeCount; halfEdgeIndex += 2)
            {
                activeHE.Add(halfEdgeIndex);
            }
        }
        /// <summary>
        /// The Latest* results are readable from outside but assigned only inside the class.
        /// </summary>
        public FaceAdjacencyBuildResult LatestFaceAdjacencyBuildResult { get; private set; }
        public FaceAdjacencyReadOnlyParityReport LatestFaceAdjacencyReadOnlyParityReport { get; private set; }
        public FaceAdjacencyRuntime LatestFaceAdjacencyRuntime { get; private set; }
        public FaceAdjacencyRuntimeFoundationReport LatestFaceAdjacencyRuntimeFoundationReport { get; private set; }
        public FaceAdjacencyStaticOwnershipReport LatestFaceAdjacencyStaticOwnershipReport { get; private set; }
        public FaceAdjacencyFrontierGrowthReport LatestFaceAdjacencyGrowthProbeReport { get; private set; }
        public FaceAdjacencyRuntime LatestFaceAdjacencyGrowthProbeRuntime { get; private set; }
        public FaceAdjacencyDensePreview LatestFaceAdjacencyDensePreview { get; private set; }
        public Mesh LatestFaceAdjacencyExportMesh { get; private set; }
        public FaceAdjacencyDensePreview LatestFaceAdjacencyGrowthProbePreview { get; private set; }
        public Mesh LatestFaceAdjacencyGrowthProbeExportMesh { get; private set; }
        public FaceAdjacencyInteriorRefinementReport LatestFaceAdjacencyRefineProbeReport { get; private set; }
        public FaceAdjacencyRuntime LatestFaceAdjacencyRefineProbeRuntime { get; private set; }
        public FaceAdjacencyDensePreview LatestFaceAdjacencyRefineProbePreview { get; private set; }
        public Mesh LatestFaceAdjacencyRefineProbeExportMesh { get; private set; }
        public FaceAdjacencyEdgeCutoverReport LatestFaceAdjacencyEdgeCutoverReport { get; private set; }
        public FaceAdjacencySimulationProbeReport LatestFaceAdjacencySimulationProbeReport { get; private set; }
        public FaceAdjacencyKernelPrepReport LatestFaceAdjacencyKernelPrepReport { get; private set; }
        public FaceAdjacencyKernelCutoverReport LatestFaceAdjacencyKernelCutoverReport { get; private set; }
        public FaceAdjacencyResetAuthorityReport LatestFaceAdjacencyResetAuthorityReport { get; private set; }
        public FaceAdjacencyLegacyQuarantineReport LatestFaceAdjacencyLegacyQuarantineReport { get; private set; }
        public FaceAdjacencyDeletionReadinessReport LatestFaceAdjacencyDeletionReadinessReport { get; private set; }
        public FaceAdjacencyDeletionExecutionReport LatestFaceAdjacencyDeletionExecutionReport { get; private set; }
        /// <summary>
        /// Derived from the build result, so it is null until a build result exists.
        /// </summary>
        public FaceAdjacencyMesh LatestFaceAdjacencyMesh => LatestFaceAdjacencyBuildResult?.Mesh;

        /// <summary>
        /// Prepares per-frame diagnostics: clears the timing text, reloads the titles from
        /// DefaultDiagnosticTitles and zeroes one timing slot per title. Existing lists are cleared
        /// and reused rather than reallocated.
        /// </summary>
        private void ResetFrameDiagnostics()
        {
            PainterlyBehaviors.timingDiagnostics = string.Empty;
            if (diagnosticTitles == null)
            {
                diagnosticTitles = new List<string>(DefaultDiagnosticTitles.Length);
            }
            else
            {
                diagnosticTitles.Clear();
            }

            diagnosticTitles.AddRange(DefaultDiagnosticTitles);
            // Slot 6 is the only title that varies, following the polish flag.
            // DefaultDiagnosticTitles must hold at least 7 entries or this index throws.
            diagnosticTitles[6] = PainterlyBehaviors.polish ? "Build Mesh / Polish: " : "Build Mesh: ";

            if (timing == null)
            {
                timing = new List<int>(DefaultDiagnosticTitles.Length);
            }
            else
            {
                timing.Clear();
            }

            // A fresh int array is all zeros, so every stage starts at 0 ms.
            timing.AddRange(new int[DefaultDiagnosticTitles.Length]);
        }

        /// <summary>
        /// Closes a frame's timings: slots 0 to 6 are stage times, slot 7 their sum, slot 8 the
        /// unattributed remainder and slot 9 the total. Writing slots 7 to 9 needs
        /// DefaultDiagnosticTitles to hold at least 10 entries, since padding only reaches that
        /// length.
        /// </summary>
        private void FinalizeFrameDiagnostics(long totalElapsedMilliseconds)
        {
            if (timing == null)
            {
                timing = new List<int>(new int[DefaultDiagnosticTitles.Length]);
            }

            while (timing.Count < DefaultDiagnosticTitles.Length)
            {
                timing.Add(0);
            }

            // Negative stage values count as zero. Stages 5, 10, 0, -3, 2, 1, 7 sum to 25; with a
            // 40 ms total, slot 8 becomes 15 and slot 9 becomes 40.
            var instrumentedStageMilliseconds = 0L;
            var instrumentedTimingCount = Min(7, timing.Count);
            for (var i = 0; i < instrumentedTimingCount; i++)
            {
                instrumentedStageMilliseconds += Max(0, timing[i]);
            }

            timing[7] = (int)instrumentedStageMilliseconds;
            // Clamped so a total smaller than the stage sum gives 0, not a negative remainder: a
            // total of 20 against a stage sum of 25 stores 0.
            timing[8] = (int)Max(0L, totalElapsedMilliseconds - instrumentedStageMilliseconds);
            timing[9] = (int)Max(0L, totalElapsedMilliseconds);
        }

        /// <summary>
        /// Starts a bracketed section after a blank line. A null builder or a blank title adds
        /// nothing.
        /// </summary>
        private static void AppendVerboseSectionHeader(StringBuilder sb, string title)
        {
            if (sb == null || string.IsNullOrWhiteSpace(title))
            {
                return;
            }

            sb.Append("\n\n[").Append(title).Append("]");
        }

        /// <summary>
        /// The value goes through StringBuilder.Append(object), which writes its ToString text and
        /// nothing for null.
        /// </summary>
        private static void AppendVerboseSectionLine(StringBuilder sb, string label, object value)
        {
            if (sb == null)
            {
                return;
            }

            sb.Append("\n  -> ").Append(label).Append(": ").Append(value);
        }

        /// <summary>
        /// Writes the elapsed time with an "ms" suffix; the output is identical to
        /// AppendResetTiming.
        /// </summary>
        private static void AppendVerboseSectionTime(StringBuilder sb, string label, long elapsedMilliseconds)
        {
            if (sb == null)
            {
                return;
            }

            sb.Append("\n  -> ").Append(label).Append(": ").Append(elapsedMilliseconds).Append("ms");
        }

        private static void AppendResetTiming(StringBuilder sb, string label, long elapsedMilliseconds)
        {
            if (sb == null)
            {
                return;
            }

            sb.Append("\n  -> ").Append(label).Append(": ").Append(elapsedMilliseconds).Append("ms");
        }

        /// <summary>
        /// Picks the audit depth. In production mode, meshes at or above
        /// LargeProductionFastAuditFaceThreshold faces get the index-only pass, and a null result
        /// from it falls through to the full audit. Every other mode, and smaller meshes, get the
        /// full audit labelled "Full".
        /// </summary>
        private static FastResetMeshAudit AuditMeshForFastReset(Mesh mesh, ResetValidationMode mode)
        {
            if (mesh == null)
            {
                throw new ArgumentNullException(nameof(mesh));
            }

            if (mode == ResetValidationMode.Production &&
                mesh.Faces.Count >= LargeProductionFastAuditFaceThreshold)
            {
                var productionLarge = AuditMeshForFastResetProductionLarge(mesh);
                if (productionLarge != null)
                {
                    return productionLarge;
                }
            }

            return AuditMeshForFastResetFull(mesh, "Full");
        }

        /// <summary>
        /// Checks every face in parallel for out-of-range indices, repeated indices and near-zero
        /// area, and counts the vertices referenced by faces that pass all three checks. A blank
        /// auditMode is recorded as "Full".
        /// </summary>
        private static FastResetMeshAudit AuditMeshForFastResetFull(Mesh mesh, string auditMode)
        {
            if (mesh == null)
            {
                throw new ArgumentNullException(nameof(mesh));
            }

            var vertexCount = mesh.Vertices.Count;
            var faceCount = mesh.Faces.Count;
            var usedFlags = new int[vertexCount];

            var audit = new FastResetMeshAudit
            {
                AuditMode = string.IsNullOrWhiteSpace(auditMode) ? "Full" : auditMode,
                VertexCount = vertexCount,
                FaceCount = faceCount,
                TopologyVertexCount = mesh.TopologyVertices.Count,
                UsedVertexCount = vertexCount,
                TinyAreaFaceCount = 0,
                TopologyVertexCountKnown = true,
                UsedVertexCountKnown = true,
                TinyAreaFaceCountKnown = true,
                TopologyMergeStateKnown = true,
                TopologyCollapseLikely = false
            };

            // The area threshold is relative to the bounding-box diagonal. With a diagonal of 100
            // it is 1e-20, so faces whose edge cross product is no longer than 1e-10 (area at most
            // 5e-11) count as tiny. Invalid bounds give a diagonal of 0 and the 1e-24 floor.
            var bounds = mesh.GetBoundingBox(false);
            var diag = bounds.IsValid ? bounds.Diagonal.Length : 0.0;
            var areaEpsilonSquared = Max(1e-24, diag * diag * 1e-24);

            var degenerateFaces = 0;
            var invalidFaces = 0;
            var tinyAreaFaces = 0;

            // Each worker keeps its own counter tuple and merges it once in the final delegate
            // with Interlocked.Add, so the shared counters are not touched per face.
            Parallel.For(
                0,
                faceCount,
                () => (degenerateFaces: 0, invalidFaces: 0, tinyAreaFaces: 0),
                (fi, state, local) =>
                {
                    var f = mesh.Faces[fi];
                    var va = f.A;
                    var vb = f.B;
                    var vc = f.C;
                    // An out-of-range index counts as both invalid and degenerate, so
                    // DegenerateFaceCount also includes invalid and tiny faces.
                    if (va < 0 || vb < 0 || vc < 0 || va >= vertexCount || vb >= vertexCount || vc >= vertexCount)
                    {
                        local.invalidFaces++;
                        local.degenerateFaces++;
                        return local;
                    }

                    // A repeated index is degenerate but neither invalid nor tiny, and it skips
                    // the area test.
                    if (va == vb || vb == vc || vc == va)
                    {
                        local.degenerateFaces++;
                        return local;
                    }

                    var p0 = mesh.Vertices[va];
                    var p1 = mesh.Vertices[vb];
                    var p2 = mesh.Vertices[vc];

                    double ax = p1.X - p0.X;
                    double ay = p1.Y - p0.Y;
                    double az = p1.Z - p0.Z;
                    double bx = p2.X - p0.X;
                    double by = p2.Y - p0.Y;
                    double bz = p2.Z - p0.Z;

                    // Cross product of two edge vectors; its squared length is compared against
                    // the squared threshold, so no square root is needed.
                    var cx = ay * bz - az * by;
                    var cy = az * bx - ax * bz;
                    var cz = ax * by - ay * bx;
                    var areaSquared = cx * cx + cy * cy + cz * cz;
                    if (areaSquared <= areaEpsilonSquared)
                    {
                        local.tinyAreaFaces++;
                        local.degenerateFaces++;
                        return local;
                    }

                    // Only faces that pass every check mark their vertices. A vertex used only by
                    // rejected faces therefore counts as unused. Concurrent writers all store the
                    // same 1.
                    Interlocked.Exchange(ref usedFlags[va], 1);
                    Interlocked.Exchange(ref usedFlags[vb], 1);
                    Interlocked.Exchange(ref usedFlags[vc], 1);
                    return local;
                },
                local =>
                {
                    Interlocked.Add(ref degenerateFaces, local.degenerateFaces);
                    Interlocked.Add(ref invalidFaces, local.invalidFaces);
                    Interlocked.Add(ref tinyAreaFaces, local.tinyAreaFaces);
                });

            // Summed serially once the parallel loop has finished, so the count is complete.
            var usedCount = 0;
            for (var i = 0; i < usedFlags.Length; i++)
            {
                usedCount += usedFlags[i];
            }

            audit.UsedVertexCount = usedCount;
            audit.DegenerateFaceCount = degenerateFaces;
            audit.InvalidFaceCount = invalidFaces;
            audit.TinyAreaFaceCount = tinyAreaFaces;
            // The collapse flag is derived from the audit's invalid-face, degenerate-face and
            // unused-vertex properties.
            audit.TopologyCollapseLikely = audit.HasInvalidFaces || audit.HasDegenerateFaces || audit.HasUnusedVertices;

            return audit;
        }

        /// <summary>
        /// Fast pass for large production meshes that checks face indices only. Topology,
        /// used-vertex and tiny-area counts are not measured: they copy the vertex count or zero,
        /// and their Known flags are false to mark that.
        /// </summary>
        private static FastResetMeshAudit AuditMeshForFastResetProductionLarge(Mesh mesh)
        {
            var vertexCount = mesh.Vertices.Count;
            var faceCount = mesh.Faces.Count;

            var audit = new FastResetMeshAudit
            {
                AuditMode = "ProductionLargeIndicesOnly",
                VertexCount = vertexCount,
                FaceCount = faceCount,
                TopologyVertexCount = vertexCount,
                UsedVertexCount = vertexCount,
                TinyAreaFaceCount = 0,
                TopologyVertexCountKnown = false,
                UsedVertexCountKnown = false,
                TinyAreaFaceCountKnown = false,
                TopologyMergeStateKnown = false,
                SampledFaceCount = Min(faceCount, ProductionTinyFaceSampleLimit),
                TopologyCollapseLikely = false
            };

            var degenerateFaces = 0;
            var invalidFaces = 0;

            Parallel.For(
                0,
                faceCount,
                () => (degenerateFaces: 0, invalidFaces: 0),
                (fi, state, local) =>
                {
                    var f = mesh.Faces[fi];
                    var va = f.A;
                    var vb = f.B;
                    var vc = f.C;

                    if (va < 0 || vb < 0 || vc < 0 || va >= vertexCount || vb >= vertexCount || vc >= vertexCount)
                    {
                        local.invalidFaces++;
                        local.degenerateFaces++;
                        return local;
                    }

                    // Repeated indices are counted without an early return; the later return is
                    // the same either way.
                    if (va == vb || vb == vc || vc == va)
                    {
                        local.degenerateFaces++;
                    }

                    return local;
                },
                local =>
                {
                    Interlocked.Add(ref degenerateFaces, local.degenerateFaces);
                    Interlocked.Add(ref invalidFaces, local.invalidFaces);
                });

            audit.DegenerateFaceCount = degenerateFaces;
            audit.InvalidFaceCount = invalidFaces;
            audit.TopologyCollapseLikely = audit.HasInvalidFaces || audit.HasDegenerateFaces;

            // If the strided sample finds a tiny face or a repeated index, the whole mesh is
            // re-audited in full. The result is marked as escalated and keeps the sample size.
            if (SampledTinyFaceDetected(mesh, vertexCount, audit.SampledFaceCount))
            {
                var escalated = AuditMeshForFastResetFull(mesh, "ProductionLargeEscalatedFull");
                escalated.EscalatedFromProductionFastPath = true;
                escalated.SampledFaceCount = audit.SampledFaceCount;
                return escalated;
            }

            return audit;
        }

        /// <summary>
        /// Makes two passes over the same strided face sample. The first builds a bounding box from
        /// the vertices of the sampled in-range faces. The second applies the full audit's area
        /// test against that box. One million faces with a sample limit of 10,000 give a step of
        /// 100, visiting faces 0, 100, and so on up to 999,900.
        /// </summary>
        private static bool SampledTinyFaceDetected(Mesh mesh, int vertexCount, int sampleFaceCount)
        {
            if (mesh == null || vertexCount <= 0 || sampleFaceCount <= 0)
            {
                return false;
            }

            var faceCount = mesh.Faces.Count;
            if (faceCount <= 0)
            {
                return false;
            }

            // When there are fewer faces than the sample limit, the step is 1 and every face is
            // visited.
            var step = Max(1, faceCount / sampleFaceCount);
            var sampled = 0;

            var boundsValid = false;
            var minX = 0.0;
            var minY = 0.0;
            var minZ = 0.0;
            var maxX = 0.0;
            var maxY = 0.0;
            var maxZ = 0.0;

            for (var fi = 0; fi < faceCount && sampled < sampleFaceCount; fi += step)
            {
                // Every visited face counts toward the sample, including out-of-range ones that
                // are skipped.
                sampled++;
                var f = mesh.Faces[fi];
                var va = f.A;
                var vb = f.B;
                var vc = f.C;
                if (va < 0 || vb < 0 || vc < 0 || va >= vertexCount || vb >= vertexCount || vc >= vertexCount)
                {
                    continue;
                }

                var p0 = mesh.Vertices[va];
                var p1 = mesh.Vertices[vb];
                var p2 = mesh.Vertices[vc];

                UpdateBounds(p0.X, p0.Y, p0.Z);
                UpdateBounds(p1.X, p1.Y, p1.Z);
                UpdateBounds(p2.X, p2.Y, p2.Z);
            }

            // No in-range face was sampled, so there are no bounds to scale the threshold and
            // nothing is reported.
            if (!boundsValid)
            {
                return false;
            }

            var dx = maxX - minX;
            var dy = maxY - minY;
            var dz = maxZ - minZ;
            var diag = Sqrt(dx * dx + dy * dy + dz * dz);
            // Same formula as the full audit, but the diagonal comes only from sampled vertices,
            // so the threshold can differ from the whole-mesh value.
            var areaEpsilonSquared = Max(1e-24, diag * diag * 1e-24);

            sampled = 0;
            for (var fi = 0; fi < faceCount && sampled < sampleFaceCount; fi += step)
            {
                sampled++;
                var f = mesh.Faces[fi];
                var va = f.A;
                var vb = f.B;
                var vc = f.C;
                if (va < 0 || vb < 0 || vc < 0 || va >= vertexCount || vb >= vertexCount || vc >= vertexCount)
                {
                    continue;
                }

                // A repeated index also triggers escalation, even though the full audit counts
                // such a face as degenerate rather than tiny.
                if (va == vb || vb == vc || vc == va)
                {
                    return true;
                }

                var p0 = mesh.Vertices[va];
                var p1 = mesh.Vertices[vb];
                var p2 = mesh.Vertices[vc];

                double ax = p1.X - p0.X;
                double ay = p1.Y - p0.Y;
                double az = p1.Z - p0.Z;
                double bx = p2.X - p0.X;
                double by = p2.Y - p0.Y;
                double bz = p2.Z - p0.Z;

                var cx = ay * bz - az * by;
                var cy = az * bx - ax * bz;
                var cz = ax * by - ay * bx;
                var areaSquared = cx * cx + cy * cy + cz * cz;

                if (areaSquared <= areaEpsilonSquared)
                {
                    return true;
                }
            }

            return false;

            // Local function that updates the enclosing method's bounds variables. The first point
            // seeds all six extremes.
            void UpdateBounds(double x, double y, double z)
            {
                if (!boundsValid)
                {
                    minX = maxX = x;
                    minY = maxY = y;
                    minZ = maxZ = z;
                    boundsValid = true;
                    return;
                }

                if (x < minX) minX = x;
                if (y < minY) minY = y;
                if (z < minZ) minZ = z;
                if (x > maxX) maxX = x;
                if (y > maxY) maxY = y;
                if (z > maxZ) maxZ = z;
            }
        }

        private static void AppendMessageSection(StringBuilder sb, string title)
        {
            if (sb == null || string.IsNullOrWhiteSpace(title))
            {
                return;
            }

            sb.Append("\n\n[").Append(title).Append("]");
        }

        /// <summary>
        /// The indent is two spaces per level, with a minimum of one level: level 2 gives four
        /// spaces before the arrow.
        /// </summary>
        private static void AppendMessageLine(StringBuilder sb, string label, object value, int indentLevel = 1)
        {
            if (sb == null)
            {
                return;
            }

            if (indentLevel < 1)
            {
                indentLevel = 1;
            }

            sb.Append("\n").Append(new string(' ', indentLevel * 2)).Append("-> ").Append(label).Append(": ").Append(value);
        }

        /// <summary>
        /// Re-indents a multi-line block: outer CR/LF is trimmed, each line is trimmed, and empty
        /// lines are dropped. "a\r\n\r\n b" at level 1 becomes "\n  a\n  b". The indent level here
        /// may be zero.
        /// </summary>
        private static void AppendMessageBlock(StringBuilder sb, string block, int indentLevel = 1)
        {
            if (sb == null || string.IsNullOrWhiteSpace(block))
            {
                return;
            }

            var indent = new string(' ', Math.Max(0, indentLevel) * 2);
            var normalized = block.Trim('\r', '\n');
            var lines = normalized.Split('\n');
            foreach (var line in lines)
            {
                var trimmed = line?.Trim();
                if (string.IsNullOrEmpty(trimmed))
                {
                    continue;
                }

                sb.Append("\n").Append(indent).Append(trimmed);
            }
        }

        /// <summary>
        /// Must run before a reset's first status post. Throttling is on only in Production mode,
        /// while callbacks are off only in Diagnostic mode.
        /// </summary>
        private static void ConfigureResetStatusChannel(ResetValidationMode mode)
        {
            s_resetStatusThrottleEnabled = mode == ResetValidationMode.Production;
            // Diagnostic mode intentionally disables the callback channel: synchronous UpdateMessage() pumping
            // can surface transient external Rhino exceptions on large resets without changing CE behavior.
            s_resetStatusCallbackEnabled = mode != ResetValidationMode.Diagnostic;
            // Sentinel values plus a zero count make the next post pass the throttle
            // unconditionally.
            s_lastResetStatusElapsedMs = long.MinValue;
            s_lastResetStatusProgress = double.MinValue;
            s_resetStatusPostCount = 0;
        }

        /// <summary>
        /// Throttled posts pass when they are the first post, when progress has reached 99%, or
        /// when at least 1000 ms or 20 points have passed since the last emitted post. Last emitted
        /// at 30% and 500 ms: 45% at 1200 ms is rejected, 50% passes.
        /// </summary>
        private static bool ShouldEmitResetStatus(double progressPercent, long elapsedMilliseconds)
        {
            if (!s_resetStatusThrottleEnabled)
            {
                return true;
            }

            // Checked before the deltas, so the MinValue sentinels are never subtracted and cannot
            // overflow.
            if (s_resetStatusPostCount == 0)
            {
                return true;
            }

            if (progressPercent >= 99.0)
            {
                return true;
            }

            var minElapsedDelta = elapsedMilliseconds - s_lastResetStatusElapsedMs >= 1000;
            var minProgressDelta = progressPercent - s_lastResetStatusProgress >= 20.0;
            return minElapsedDelta || minProgressDelta;
        }

        /// <summary>
        /// Sends a formatted status through the callback when the channel is enabled and the
        /// throttle allows it. A null callback or a disabled channel makes it a no-op.
        /// </summary>
        private static void PostResetStatus(
            Action<string> statusUpdate,
            string label,
            Stopwatch totalWatch,
            double progressPercent = -1.0,
            string detailA = null,
            string detailB = null)
        {
            if (statusUpdate == null || !s_resetStatusCallbackEnabled)
            {
                return;
            }

            // Negative progress means "no progress given" and is sent as 0; other values are
            // clamped to 0 to 100. A null stopwatch reads as 0 ms.
            var normalizedProgress = progressPercent >= 0.0 ? Max(0.0, Min(100.0, progressPercent)) : 0.0;
            var elapsed = totalWatch?.ElapsedMilliseconds ?? 0;
            if (!ShouldEmitResetStatus(normalizedProgress, elapsed))
            {
                return;
            }

            // The throttle state advances only for emitted posts, so later deltas are measured
            // from the last message actually sent.
            s_lastResetStatusElapsedMs = elapsed;
            s_lastResetStatusProgress = normalizedProgress;
            s_resetStatusPostCount++;

            statusUpdate(PainterlyBehaviors.BuildResetStatusMessage(
                normalizedProgress,
                elapsed,
                label,
                detailA,
                detailB));
        }

        /// <summary>
        /// Builds a hash over mesh counts, the closed flag, the accurate bounding box and up to 8
        /// vertices spread evenly. Meshes that agree on all of these get the same key. A null mesh
        /// gives an empty key.
        /// </summary>
        private static string ComputeResetCacheKey(Mesh mesh)
        {
            if (mesh == null)
            {
                return string.Empty;
            }

            var bbox = mesh.GetBoundingBox(true);
            // Unchecked lets the repeated multiply-by-31 wrap on overflow instead of throwing.
            unchecked
            {
                var hash = 17;
                hash = hash * 31 + mesh.Vertices.Count;
                hash = hash * 31 + mesh.Faces.Count;
                hash = hash * 31 + mesh.TopologyVertices.Count;
                hash = hash * 31 + mesh.TopologyEdges.Count;
                hash = hash * 31 + (mesh.IsClosed ? 1 : 0);
                hash = hash * 31 + bbox.Min.X.GetHashCode();
                hash = hash * 31 + bbox.Min.Y.GetHashCode();
                hash = hash * 31 + bbox.Min.Z.GetHashCode();
                hash = hash * 31 + bbox.Max.X.GetHashCode();
                hash = hash * 31 + bbox.Max.Y.GetHashCode();
                hash = hash * 31 + bbox.Max.Z.GetHashCode();

                var sampleCount = Math.Min(8, mesh.Vertices.Count);
                if (sampleCount > 0)
                {
                    // With 100 vertices the step is 12, so vertices 0, 12, and so on up to 84 are
                    // hashed, eight in all.
                    var step = Math.Max(1, mesh.Vertices.Count / sampleCount);
                    for (var i = 0; i < mesh.Vertices.Count && sampleCount > 0; i += step, sampleCount--)
                    {
                        var v = mesh.Vertices[i];
                        hash = hash * 31 + v.X.GetHashCode();
                        hash = hash * 31 + v.Y.GetHashCode();
                        hash = hash * 31 + v.Z.GetHashCode();
                    }
                }

                return hash.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The "R" format round-trips the double, so distinct tolerances produce distinct keys. A
        /// null mesh key becomes empty.
        /// </summary>
        private static string ComposeEdgeCacheKey(string meshKey, double sharpRadians)
        {
            return (meshKey ?? string.Empty) + "|edge|" + sharpRadians.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string ComposeKernelPrepCacheKey(string meshKey, int connectedCols)
        {
            return (meshKey ?? string.Empty) + "|kernel|" + connectedCols.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prefers the runtime mesh's count, then the length of gpuVerts, then 0.
        /// </summary>
        private int RuntimeVertexCount
        {
            get
            {
                var runtime = RuntimePainterlyMesh;
                return runtime?.VertexCount ?? gpuVerts?.Length ?? 0;
            }
        }

        /// <summary>
        /// Unlike the vertex and half-edge counts, this has no fallback and is 0 without a runtime
        /// mesh.
        /// </summary>
        private int RuntimeFaceCount
        {
            get
            {
                var runtime = RuntimePainterlyMesh;
                return runtime?.FaceCount ?? 0;
            }
        }

        private int RuntimeHalfEdgeCount
        {
            get
            {
                var runtime = RuntimePainterlyMesh;
                return runtime?.HalfEdgeCount ?? halfedges?.Length ?? 0;
            }
        }

        /// <summary>
        /// Returns the single static cache entry when it was built for this same accelerator
        /// instance and all three kernel objects exist. Otherwise it builds a new entry and
        /// replaces the old one. Alternating between two accelerators therefore rebuilds every
        /// time.
        /// </summary>
        private static CachedRuntimeKernelArtifacts AcquireRuntimeKernelArtifacts(ILGPU.Runtime.Accelerator accelerator, out bool reused)
        {
            if (accelerator == null)
            {
                throw new ArgumentNullException(nameof(accelerator));
            }

            lock (s_runtimeKernelCacheLock)
            {
                if (s_runtimeKernelCache != null &&
                    ReferenceEquals(s_runtimeKernelCache.Accelerator, accelerator) &&
                    s_runtimeKernelCache.KernelCluster != null &&
                    s_runtimeKernelCache.UserInputKernels != null &&
                    s_runtimeKernelCache.CurvatureKernel != null)
                {
                    reused = true;
                    return s_runtimeKernelCache;
                }

                s_runtimeKernelCache = new CachedRuntimeKernelArtifacts
                {
                    Accelerator = accelerator,
                    KernelCluster = new PainterlyKernelCluster(accelerator),
                    UserInputKernels = new Aurora.PainterlyGPU.UserInputKernels(accelerator),
                    CurvatureKernel = ILGPU.Runtime.KernelLoaders.LoadAutoGroupedStreamKernel<
                        ILGPU.Index1D,
                        ILGPU.ArrayView<Vector3>,
                        ILGPU.ArrayView<Vector3>,
                        ILGPU.Runtime.ArrayView2D<int, ILGPU.Stride2D.DenseX>,
                        ILGPU.ArrayView<int>,
                        ILGPU.ArrayView<float>>(
                        accelerator,
                        PainterlyKernel.CalculateCurvature)
                };

                reused = false;
                return s_runtimeKernelCache;
            }
        }

        /// <summary>
        /// Creates a PainterlyCompute and obtains the cached kernels, timing each step. The caller
        /// owns the returned compute. The kernels stay in the static cache.
        /// </summary>
        private static ResetGpuWarmupArtifacts WarmResetGpuArtifacts(ILGPU.Runtime.Accelerator accelerator)
        {
            if (accelerator == null)
            {
                throw new ArgumentNullException(nameof(accelerator));
            }

            PainterlyCompute compute = null;
            var totalWatch = Stopwatch.StartNew();
            try
            {
                var computeWatch = Stopwatch.StartNew();
                compute = new PainterlyCompute(accelerator);
                computeWatch.Stop();

                var kernelWatch = Stopwatch.StartNew();
                var runtimeKernels = AcquireRuntimeKernelArtifacts(accelerator, out var kernelReused);
                kernelWatch.Stop();

                totalWatch.Stop();
                return new ResetGpuWarmupArtifacts
                {
                    Compute = compute,
                    RuntimeKernels = runtimeKernels,
                    ComputeInitMs = computeWatch.ElapsedMilliseconds,
                    RuntimeKernelBundleMs = kernelWatch.ElapsedMilliseconds,
                    TotalMs = totalWatch.ElapsedMilliseconds,
                    RuntimeKernelReuse = kernelReused
                };
            }
            catch
            {
                // Disposes the partly built compute on any failure, then rethrows the original
                // exception.
                compute?.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Times FaceAdjacencyEdgeCutover.PrepareFromRuntime and bundles its outputs under the
        /// source tag "FAMRuntime". InputPrepMs is passed through unmeasured, and TotalMs covers
        /// only the prepare call.
        /// </summary>
        private static ResetEdgeCutoverWarmupArtifacts WarmResetEdgeCutoverArtifacts(
            FaceAdjacencyRuntime runtime,
            double sharpEdgeToleranceRadians,
            int expectedFaceCount,
            int expectedEdgeCount,
            long inputPrepMs)
        {
            if (runtime == null)
            {
                throw new ArgumentNullException(nameof(runtime));
            }

            var totalWatch = Stopwatch.StartNew();
            var report = FaceAdjacencyEdgeCutover.PrepareFromRuntime(
                runtime,
                sharpEdgeToleranceRadians,
                expectedFaceCount,
                expectedEdgeCount,
                out var adjacentFaces,
                out var topoFaces,
                out var topoVerts,
                out var sharpEdges,
                "FAMRuntime",
                "Constructed reset-time edge topology, adjacent faces, and sharp-edge preview directly from FaceAdjacency runtime data.");
            totalWatch.Stop();

            return new ResetEdgeCutoverWarmupArtifacts
            {
                Report = report,
                AdjacentFaces = adjacentFaces,
                TopoFaces = topoFaces,
                TopoVerts = topoVerts,
                SharpEdges = sharpEdges,
                InputPrepMs = inputPrepMs,
                TotalMs = totalWatch.ElapsedMilliseconds
            };
        }

        /// <summary>
        /// Exact, case-sensitive match against the two source tags. "FAMRuntime" is the tag
        /// WarmResetEdgeCutoverArtifacts uses.
        /// </summary>
        private static bool IsFamOwnedEdgeCutoverSource(string source) =>
            string.Equals(source, "FAMExportMesh", StringComparison.Ordinal) ||
            string.Equals(source, "FAMRuntime", StringComparison.Ordinal);

        /// <summary>
        /// Reads from gpuVerts first, then from the runtime mesh's host vertices. An index out of
        /// range for both returns Point3d.Unset, which callers must check for.
        /// </summary>
        private Point3d GetRuntimeVertexPoint(int index)
        {
            if (gpuVerts != null && index >= 0 && index < gpuVerts.Length)
            {
                return gpuVerts[index].ToPoint3d();
            }

            if (RuntimePainterlyMesh?.Vertices?.hostVertices != null &&
                index >= 0 &&
                index < RuntimePainterlyMesh.Vertices.hostVertices.Length)
            {
                return RuntimePainterlyMesh.Vertices.hostVertices[index].ToPoint3d();
            }

            return Point3d.Unset;
        }

        /// <summary>
        /// Returns false when the mesh, pCompute or kernelCluster is missing, and also when the
        /// update throws, so false does not say which of these happened.
        /// </summary>
        public bool EnsureDensePreviewDisplayState(bool copyToCpu, string callerTag = null)
        {
            var runtimeMesh = RuntimePainterlyMesh ?? pCompute?.painterlyMesh;
            if (runtimeMesh == null || pCompute == null || kernelCluster == null)
            {
                return false;
            }

            // Curvature heat is chosen first only when activeRange holds at least one value per
            // runtime vertex.
            var useCurvatureHeatFirst = activeRange != null
                && runtimeMesh.VertexCount > 0
                && activeRange.Count >= runtimeMesh.VertexCount;

            try
            {
                return pCompute.UpdateDensePreviewDisplay(
                    kernelCluster,
                    useCurvatureHeatFirst,
                    copyToCpu,
                    callerTag);
            }
            catch
            {
                return false;
            }
        }
    }
}
