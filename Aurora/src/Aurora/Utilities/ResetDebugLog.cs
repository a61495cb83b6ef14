/*
 * Builds prefixed diagnostic lines for a reset process and keeps optional profiling totals for the
 * calls that produce them. BeginResetSession zeroes the shared counters and raises a flag. While
 * that flag is up, Write counts each line it builds, and the mesh summary adds its elapsed
 * Stopwatch ticks, split into total, naked-edge scan and formatting time. GetResetSessionProfile
 * converts the totals to milliseconds at any point, and EndResetSession takes that same snapshot
 * before lowering the flag. The remaining methods flatten meshes, topology arrays, stage timers
 * and face-adjacency report objects into single "Key=Value | ..." lines. All of them funnel
 * through Write.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Rhino;
using Aurora.MeshCore;
using Rhino.Geometry;
using Rhino.Runtime;

namespace Aurora.Utilities
{
    /// <summary>
    /// All state is static and updated through Interlocked or Volatile, so every caller in the
    /// process shares one session and one set of totals.
    /// </summary>
    internal static class ResetDebugLog
    {
        /// <summary>
        /// Every line starts with this tag, e.g. Write("Mesh", "x") builds "[Aurora Reset] [Mesh]
        /// x".
        /// </summary>
        private const string Prefix = "[Aurora Reset]";
        /// <summary>
        /// Holds 0 or 1 and is read through Volatile.Read in ResetSessionActive; any nonzero value
        /// counts as an active session.
        /// </summary>
        private static int s_resetSessionActive;
        /// <summary>
        /// Number of Write calls made while a session was active; reset only by BeginResetSession.
        /// </summary>
        private static long s_writeCount;
        /// <summary>
        /// Raw Stopwatch ticks summed across counted Write calls; they are converted to
        /// milliseconds only when a profile is read.
        /// </summary>
        private static long s_writeTicks;
        /// <summary>
        /// Ticks for whole mesh-summary calls, measured from entry to after the final Write, so it
        /// contains the scan and format portions below plus the Write itself.
        /// </summary>
        private static long s_meshSummaryTicks;
        /// <summary>
        /// Ticks spent only in GetNakedEdgePointStatus and its counting loop, including calls that
        /// threw.
        /// </summary>
        private static long s_meshSummaryNakedEdgeTicks;
        /// <summary>
        /// Ticks from the start of field formatting up to just before the summary line is passed to
        /// Write.
        /// </summary>
        private static long s_meshSummaryFormatTicks;

        /// <summary>
        /// Snapshot returned to callers. WriteCount is a raw count, and every other field is
        /// already converted to milliseconds.
        /// </summary>
        internal struct ResetLogSessionProfile
        {
            public long WriteCount;
            public double WriteMs;
            public double MeshSummaryMs;
            public double NakedEdgeScanMs;
            public double MeshSummaryFormatMs;
        }

        /// <summary>
        /// Converts Stopwatch ticks with ticks * 1000 / Frequency, done in double so a long product
        /// cannot overflow and no integer truncation occurs. For example, 25,000 ticks at a
        /// frequency of 10,000,000 gives 2.5 ms. Zero or negative input returns 0.
        /// </summary>
        private static double StopwatchTicksToMilliseconds(long ticks)
        {
            if (ticks <= 0)
                return 0.0;

            return (ticks * 1000.0) / Stopwatch.Frequency;
        }

        /// <summary>
        /// Checked before every counter update, so calls outside a session leave the totals
        /// untouched.
        /// </summary>
        private static bool ResetSessionActive => Volatile.Read(ref s_resetSessionActive) != 0;

        /// <summary>
        /// Zeroes the counters before raising the flag, so a new session never reports totals left
        /// over from an earlier one. Calling it again mid-session simply restarts the counts. Each
        /// exchange is atomic on its own, but the five together are not one atomic step.
        /// </summary>
        public static void BeginResetSession()
        {
            Interlocked.Exchange(ref s_writeCount, 0);
            Interlocked.Exchange(ref s_writeTicks, 0);
            Interlocked.Exchange(ref s_meshSummaryTicks, 0);
            Interlocked.Exchange(ref s_meshSummaryNakedEdgeTicks, 0);
            Interlocked.Exchange(ref s_meshSummaryFormatTicks, 0);
            Volatile.Write(ref s_resetSessionActive, 1);
        }

        /// <summary>
        /// Can be called mid-session without ending it. Each counter is read separately, so with
        /// concurrent writers the fields may reflect slightly different moments.
        /// </summary>
        public static ResetLogSessionProfile GetResetSessionProfile()
        {
            return new ResetLogSessionProfile
            {
                WriteCount = Interlocked.Read(ref s_writeCount),
                WriteMs = StopwatchTicksToMilliseconds(Interlocked.Read(ref s_writeTicks)),
                MeshSummaryMs = StopwatchTicksToMilliseconds(Interlocked.Read(ref s_meshSummaryTicks)),
                NakedEdgeScanMs = StopwatchTicksToMilliseconds(Interlocked.Read(ref s_meshSummaryNakedEdgeTicks)),
                MeshSummaryFormatMs = StopwatchTicksToMilliseconds(Interlocked.Read(ref s_meshSummaryFormatTicks))
            };
        }

        /// <summary>
        /// The snapshot is taken before the flag is cleared, so it covers everything counted up to
        /// that point. The counters are not zeroed here, so a later GetResetSessionProfile returns
        /// the same totals until BeginResetSession runs again.
        /// </summary>
        public static ResetLogSessionProfile EndResetSession()
        {
            var profile = GetResetSessionProfile();
            Volatile.Write(ref s_resetSessionActive, 0);
            return profile;
        }

        /// <summary>
        /// Null scope becomes "General" and null message becomes empty. Only while a session is
        /// active does it bump s_writeCount and add the ticks measured between its two timestamps
        /// to s_writeTicks.
        /// </summary>
        public static void Write(string scope, string message)
        {
            string line = Prefix + " [" + (scope ?? "General") + "] " + (message ?? string.Empty);
            long writeStart = Stopwatch.GetTimestamp();
            long writeTicks = Stopwatch.GetTimestamp() - writeStart;
            if (ResetSessionActive)
            {
                Interlocked.Increment(ref s_writeCount);
                Interlocked.Add(ref s_writeTicks, writeTicks);
            }
        }

        /// <summary>
        /// Logs a BEGIN line and returns an already-running Stopwatch. Pass it to EndStage with the
        /// same scope and label so the BEGIN and END lines pair up.
        /// </summary>
        public static Stopwatch StartStage(string scope, string label)
        {
            Write(scope, "BEGIN " + label);
            return Stopwatch.StartNew();
        }

        /// <summary>
        /// Null watch logs an END line without timing and returns 0. Otherwise it stops the watch
        /// first, so the logged and returned values are the same frozen reading. Detail is appended
        /// only when it is not blank. For example, label "Build", 42 ms and detail "ok" gives "END
        /// Build | 42ms | ok" and returns 42.
        /// </summary>
        public static long EndStage(string scope, string label, Stopwatch watch, string detail = null)
        {
            if (watch == null)
            {
                // "END   " is padded with spaces to the same width as "BEGIN ", so paired lines
                // align.
                Write(scope, "END   " + label + (string.IsNullOrWhiteSpace(detail) ? string.Empty : " | " + detail));
                return 0L;
            }

            watch.Stop();
            Write(scope, "END   " + label + " | " + watch.ElapsedMilliseconds + "ms" + (string.IsNullOrWhiteSpace(detail) ? string.Empty : " | " + detail));
            return watch.ElapsedMilliseconds;
        }

        /// <summary>
        /// Shared engine for the three public mesh summaries. Each include flag either computes its
        /// field or leaves the literal "Deferred" in its place. Vertex and face counts and
        /// HasNormals are always reported.
        /// </summary>
        private static void WriteMeshSummaryCore(
            string scope,
            string label,
            Mesh mesh,
            bool includeValidityCheck,
            bool includeClosedState,
            bool includeFaceBreakdown,
            bool includeTopologyCounts,
            bool includeNakedEdgeScan,
            bool includeBoundingBox,
            bool requireNormalParity,
            string summaryMode)
        {
            // Taken before the null check, so even a null mesh contributes its (tiny) time to
            // s_meshSummaryTicks.
            long summaryStart = Stopwatch.GetTimestamp();
            // A null mesh produces only "<label>: <null>" (label defaults to "Mesh") and skips all
            // scan and format timing.
            if (mesh == null)
            {
                Write(scope, (label ?? "Mesh") + ": <null>");
                if (ResetSessionActive)
                    Interlocked.Add(ref s_meshSummaryTicks, Stopwatch.GetTimestamp() - summaryStart);
                return;
            }

            // Remains "Deferred" when the scan is not requested. It becomes a number on success or
            // "ScanFailed" on an exception.
            string nakedVertexSummary = "Deferred";
            if (includeNakedEdgeScan)
            {
                int nakedVertexCount = 0;
                long nakedScanStart = Stopwatch.GetTimestamp();
                try
                {
                    // Returns one flag per vertex; the loop counts the true entries. A null array
                    // leaves the count at 0 rather than failing.
                    bool[] nakedFlags = mesh.GetNakedEdgePointStatus();
                    if (nakedFlags != null)
                    {
                        for (int i = 0; i < nakedFlags.Length; i++)
                        {
                            if (nakedFlags[i])
                                nakedVertexCount++;
                        }
                    }

                    nakedVertexSummary = nakedVertexCount.ToString();
                }
                catch
                {
                    // Any exception from the scan is swallowed so that a diagnostic line is still
                    // produced; the finally block still records the elapsed time.
                    nakedVertexSummary = "ScanFailed";
                }
                finally
                {
                    if (ResetSessionActive)
                        Interlocked.Add(ref s_meshSummaryNakedEdgeTicks, Stopwatch.GetTimestamp() - nakedScanStart);
                }
            }

            // Starts after the scan finishes, so s_meshSummaryFormatTicks excludes scan time but
            // includes evaluating IsValid, IsClosed, face breakdown and topology counts.
            long formatStart = Stopwatch.GetTimestamp();
            string validitySummary = includeValidityCheck ? mesh.IsValid.ToString() : "Deferred";
            string closedSummary = includeClosedState ? mesh.IsClosed.ToString() : "Deferred";
            // Triangle, quad and n-gon counts are all controlled by the single
            // includeFaceBreakdown flag.
            string triCountSummary = includeFaceBreakdown ? mesh.Faces.TriangleCount.ToString() : "Deferred";
            string quadCountSummary = includeFaceBreakdown ? mesh.Faces.QuadCount.ToString() : "Deferred";
            string ngonCountSummary = includeFaceBreakdown ? mesh.Ngons.Count.ToString() : "Deferred";
            // Topology vertex and edge counts are gated together by includeTopologyCounts.
            string topoVertexSummary = includeTopologyCounts ? mesh.TopologyVertices.Count.ToString() : "Deferred";
            string topoEdgeSummary = includeTopologyCounts ? mesh.TopologyEdges.Count.ToString() : "Deferred";
            string bboxMinSummary = "Deferred";
            string bboxMaxSummary = "Deferred";
            string bboxSizeSummary = "Deferred";
            if (includeBoundingBox)
            {
                // Passing false requests RhinoCommon's fast, non-accurate box. Size is Max minus
                // Min per axis, and the 0.### format keeps up to three decimals, e.g. 1.23456
                // prints as 1.235.
                var bbox = mesh.GetBoundingBox(false);
                var size = bbox.Max - bbox.Min;
                bboxMinSummary = $"({bbox.Min.X:0.###}, {bbox.Min.Y:0.###}, {bbox.Min.Z:0.###})";
                bboxMaxSummary = $"({bbox.Max.X:0.###}, {bbox.Max.Y:0.###}, {bbox.Max.Z:0.###})";
                bboxSizeSummary = $"({size.X:0.###}, {size.Y:0.###}, {size.Z:0.###})";
            }

            // With parity required, normals count only if there is exactly one per vertex. Without
            // it, any normal counts. For example, 100 vertices and 50 normals gives False in
            // parity mode but True otherwise.
            bool hasNormals = mesh.Normals != null &&
                              (requireNormalParity
                                  ? mesh.Normals.Count == mesh.Vertices.Count
                                  : mesh.Normals.Count > 0);
            string mode = summaryMode;
            string message =
                (label ?? "Mesh") +
                " | Valid=" + validitySummary +
                " | Closed=" + closedSummary +
                " | V=" + mesh.Vertices.Count +
                " | F=" + mesh.Faces.Count +
                " | Tri=" + triCountSummary +
                " | Quad=" + quadCountSummary +
                " | Ngon=" + ngonCountSummary +
                " | TopoV=" + topoVertexSummary +
                " | TopoE=" + topoEdgeSummary +
                " | NakedV=" + nakedVertexSummary +
                " | HasNormals=" + hasNormals +
                " | BBoxMin=" + bboxMinSummary +
                " | BBoxMax=" + bboxMaxSummary +
                " | Size=" + bboxSizeSummary;
            // SummaryMode is appended only when non-blank, so the full default summary has no mode
            // tag.
            if (!string.IsNullOrWhiteSpace(mode))
                message += " | SummaryMode=" + mode;

            // Formatting time stops here, before Write, so Write's own cost lands in
            // s_meshSummaryTicks but not in the format bucket.
            if (ResetSessionActive)
                Interlocked.Add(ref s_meshSummaryFormatTicks, Stopwatch.GetTimestamp() - formatStart);

            Write(scope, message);
            if (ResetSessionActive)
                Interlocked.Add(ref s_meshSummaryTicks, Stopwatch.GetTimestamp() - summaryStart);
        }

        /// <summary>
        /// Most expensive variant: every field is computed, including the naked-edge scan, and
        /// normal parity is enforced.
        /// </summary>
        public static void WriteMeshSummary(string scope, string label, Mesh mesh)
        {
            WriteMeshSummaryCore(scope, label, mesh,
                includeValidityCheck: true,
                includeClosedState: true,
                includeFaceBreakdown: true,
                includeTopologyCounts: true,
                includeNakedEdgeScan: true,
                includeBoundingBox: true,
                requireNormalParity: true,
                summaryMode: null);
        }

        /// <summary>
        /// Like the full summary, but the caller can skip the naked-edge scan. A non-blank caller
        /// mode always wins. Otherwise mode is null when scanning and "CheapNoNakedScan" when not,
        /// so a skipped scan is visible in the log.
        /// </summary>
        public static void WriteMeshSummary(string scope, string label, Mesh mesh, bool includeNakedEdgeScan, string summaryMode = null)
        {
            WriteMeshSummaryCore(scope, label, mesh,
                includeValidityCheck: true,
                includeClosedState: true,
                includeFaceBreakdown: true,
                includeTopologyCounts: true,
                includeNakedEdgeScan: includeNakedEdgeScan,
                includeBoundingBox: true,
                requireNormalParity: true,
                summaryMode: !string.IsNullOrWhiteSpace(summaryMode)
                    ? summaryMode
                    : (includeNakedEdgeScan ? null : "CheapNoNakedScan"));
        }

        /// <summary>
        /// Cheapest variant: only V, F and HasNormals (any normal present) are real, and every
        /// other field reads "Deferred". Mode defaults to "ProductionLite" unless the caller
        /// supplies one.
        /// </summary>
        public static void WriteMeshSummaryLite(string scope, string label, Mesh mesh, string summaryMode = null)
        {
            WriteMeshSummaryCore(scope, label, mesh,
                includeValidityCheck: false,
                includeClosedState: false,
                includeFaceBreakdown: false,
                includeTopologyCounts: false,
                includeNakedEdgeScan: false,
                includeBoundingBox: false,
                requireNormalParity: false,
                summaryMode: !string.IsNullOrWhiteSpace(summaryMode) ? summaryMode : "ProductionLite");
        }

        /// <summary>
        /// Summarises adjacency arrays passed in by the caller; only the arrays are inspected, and
        /// the scalar counts are printed as given. For example, connectedVertices width 8 and
        /// counts {3, 8, 9} give total 20, max 9, saturated 2 and AvgValence 6.67.
        /// </summary>
        public static void WriteTopologySummary(
            string scope,
            string label,
            int vertexCount,
            int faceCount,
            int halfEdgeCount,
            int topoDepth,
            int[,] connectedVertices,
            int[] connectedVertexCounts,
            int[] nakedVertexFlags,
            float[] borderRange)
        {
            // The column count of the 2-D array is the per-vertex neighbour capacity. A null array
            // gives 0, which turns off the saturation count.
            int topoWidth = connectedVertices == null ? 0 : connectedVertices.GetLength(1);
            long totalValence = 0;
            int maxValence = 0;
            int saturatedVertices = 0;
            int boundaryVertices = 0;

            if (connectedVertexCounts != null)
            {
                for (int i = 0; i < connectedVertexCounts.Length; i++)
                {
                    int count = connectedVertexCounts[i];
                    totalValence += count;
                    if (count > maxValence)
                        maxValence = count;
                    // A vertex is saturated when its neighbour count reaches or exceeds the
                    // capacity column count.
                    if (topoWidth > 0 && count >= topoWidth)
                        saturatedVertices++;
                }
            }

            if (nakedVertexFlags != null)
            {
                for (int i = 0; i < nakedVertexFlags.Length; i++)
                {
                    // Entries equal to 0 are the ones tallied and printed as BoundaryVerts;
                    // nonzero entries are not counted.
                    if (nakedVertexFlags[i] == 0)
                        boundaryVertices++;
                }
            }

            float borderMin = 0.0f;
            float borderMax = 0.0f;
            double borderAvg = 0.0;
            // LINQ Min, Max and Average throw on an empty sequence, so null or empty input keeps
            // all three border values at 0.
            if (borderRange != null && borderRange.Length > 0)
            {
                borderMin = borderRange.Min();
                borderMax = borderRange.Max();
                // Averaged in double so the float inputs are summed without float rounding.
                borderAvg = borderRange.Average(v => (double)v);
            }

            // Guarding on length avoids a division by zero; a null or empty counts array reports
            // 0.00.
            double avgValence = connectedVertexCounts != null && connectedVertexCounts.Length > 0
                ? (double)totalValence / connectedVertexCounts.Length
                : 0.0;

            Write(scope,
                (label ?? "Topology") +
                " | V=" + vertexCount +
                " | F=" + faceCount +
                " | HE=" + halfEdgeCount +
                " | TopoDepth=" + topoDepth +
                " | AvgValence=" + avgValence.ToString("0.00") +
                " | MaxValence=" + maxValence +
                " | SaturatedVerts=" + saturatedVertices +
                " | BoundaryVerts=" + boundaryVertices +
                " | BorderMin=" + borderMin.ToString("0.###") +
                " | BorderAvg=" + borderAvg.ToString("0.###") +
                " | BorderMax=" + borderMax.ToString("0.###"));
        }

        /// <summary>
        /// Null result logs only "&lt;label&gt;: &lt;null&gt;" (default label "FAM Build"). A null
        /// Mesh prints zero counts. A null Validation prints SymmetryOK=False and zero mismatch
        /// counts.
        /// </summary>
        public static void WriteFaceAdjacencySummary(string scope, string label, FaceAdjacencyBuildResult result)
        {
            if (result == null)
            {
                Write(scope, (label ?? "FAM Build") + ": <null>");
                return;
            }

            var mesh = result.Mesh;
            var validation = result.Validation;
            Write(scope,
                (label ?? "FAM Build") +
                " | Success=" + result.Success +
                " | V=" + (mesh != null ? mesh.VertexCount : 0) +
                " | F=" + (mesh != null ? mesh.FaceCount : 0) +
                " | FrontierEdges=" + (mesh != null ? mesh.FrontierEdgeCount : 0) +
                " | BoundaryVerts=" + result.BoundaryVertexCount +
                " | ProjectedRuntimeEdges=" + result.ProjectedRuntimeEdgeCount +
                " | NonManifoldEdges=" + result.NonManifoldEdgeCount +
                " | SymmetryOK=" + (validation != null && validation.SymmetryErrorCount == 0) +
                " | InvalidAdj=" + ((validation != null) ? (validation.OutOfRangeNeighborCount + validation.InvalidAdjacentEdgeSlotCount) : 0) +
                " | FrontierMismatch=" + ((validation != null) ? validation.FrontierMismatchCount : 0) +
                " | ValidationMode=" + (string.IsNullOrWhiteSpace(result.ValidationMode) ? "FullSweep" : result.ValidationMode) +
                " | BuildMs=" + result.TotalBuildMs +
                " | DominantStage=" + (string.IsNullOrWhiteSpace(result.DominantStage) ? "Unknown" : result.DominantStage) +
                " | DominantStageMs=" + result.DominantStageMs);

            // Per-stage timings get a second line only when the total is positive, which skips it
            // for untimed builds.
            if (result.TotalBuildMs > 0)
            {
                Write(scope,
                    "  -> Build timings | MeshPrep=" + result.MeshPrepMs +
                    "ms | VertexCopy=" + result.VertexCopyMs +
                    "ms | EdgeRecordBuild=" + result.EdgeRecordBuildMs +
                    "ms | EdgePartition=" + result.EdgePartitionMs +
                    "ms | EdgeSort=" + result.EdgeSortMs +
                    "ms | AdjacencyResolve=" + result.AdjacencyResolveMs +
                    "ms | FrontierPack=" + result.FrontierPackMs +
                    "ms | Validation=" + result.ValidationMs +
                    "ms | Total=" + result.TotalBuildMs + "ms");
            }

            // At most six messages are printed, then a tail line. For example, 10 messages give
            // six "  -> " lines plus "  -> ... 4 more validation messages".
            if (validation != null && validation.Messages != null && validation.Messages.Count > 0)
            {
                int count = Math.Min(6, validation.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + validation.Messages[i]);

                if (validation.Messages.Count > count)
                    Write(scope, "  -> ... " + (validation.Messages.Count - count) + " more validation messages");
            }
        }

        /// <summary>
        /// A null runtime logs only "&lt;null&gt;" and ignores the report. A null report still logs
        /// the runtime fields, with zeros for counts and False for parity flags.
        /// </summary>
        public static void WriteFaceAdjacencyRuntimeSummary(string scope, string label, FaceAdjacencyRuntime runtime, FaceAdjacencyRuntimeFoundationReport report)
        {
            if (runtime == null)
            {
                Write(scope, (label ?? "FAM Runtime") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Runtime") +
                " | V=" + runtime.VertexCount +
                " | F=" + runtime.FaceCount +
                " | FrontierEdges=" + runtime.FrontierEdgeCount +
                " | FaceWritePtr=" + runtime.FaceWritePtr +
                " | VertexWritePtr=" + runtime.VertexWritePtr +
                " | FrontierWritePtr=" + runtime.FrontierWritePtr +
                " | InteriorWatermark=" + runtime.InteriorWatermark +
                " | PreviewVerts=" + (report != null ? report.PreviewVertexCount : 0) +
                " | PreviewTris=" + (report != null ? report.PreviewTriangleCount : 0) +
                " | ExpectedPreviewVerts=" + (report != null ? report.ExpectedPreviewVertexCount : 0) +
                " | ExpectedPreviewTris=" + (report != null ? report.ExpectedPreviewTriangleCount : 0) +
                " | PreviewCountParity=" + (report != null && report.PreviewCountParity) +
                " | PreviewMaterialized=" + (report != null && report.PreviewMaterialized) +
                " | ExportV=" + (report != null ? report.ExportVertexCount : 0) +
                " | ExportF=" + (report != null ? report.ExportFaceCount : 0) +
                " | ExportCountParity=" + (report != null && report.ExportCountParity) +
                " | SeedCoverageParity=" + (report != null && report.SeedCoverageParity) +
                " | DominantStage=" + ((report != null && !string.IsNullOrWhiteSpace(report.DominantStage)) ? report.DominantStage : "Unknown") +
                " | DominantStageMs=" + (report != null ? report.DominantStageMs : 0L));
            // The two timing lines appear only when a report exists and its TotalVerifyMs is
            // positive.
            if (report != null && report.TotalVerifyMs > 0)
            {
                Write(scope,
                    "  -> Foundation timings | PreviewBuild=" + report.PreviewBuildMs +
                    "ms | ExportBuild=" + report.ExportBuildMs +
                    "ms | ReportBuild=" + report.ReportBuildMs +
                    "ms | TotalVerify=" + report.TotalVerifyMs +
                    "ms | PreviewParallel=" + report.PreviewBuiltInParallel);
                // Second detail line breaks the export step into live counts and fill/compact
                // timings in milliseconds.
                Write(scope,
                    "  -> Export detail | LiveV=" + report.ExportLiveVertexCount +
                    " | LiveF=" + report.ExportLiveFaceCount +
                    " | CountFaces=" + report.ExportCountLiveFacesMs +
                    "ms | VertexFill=" + report.ExportVertexFillMs +
                    "ms | FaceFill=" + report.ExportFaceFillMs +
                    "ms | NormalFill=" + report.ExportNormalFillMs +
                    "ms | Compact=" + report.ExportCompactMs + "ms");
            }
        }

        /// <summary>
        /// Null report logs only "&lt;null&gt;". Otherwise every field is printed directly, since
        /// no nested objects are involved.
        /// </summary>
        public static void WriteFaceAdjacencyStaticOwnershipSummary(string scope, string label, FaceAdjacencyStaticOwnershipReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Static Ownership") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Static Ownership") +
                " | Success=" + report.Success +
                " | PreviewMaterialized=" + report.PreviewMaterialized +
                " | PreviewVerts=" + report.PreviewVertexCount +
                " | PreviewTris=" + report.PreviewTriangleCount +
                " | ExpectedPreviewVerts=" + report.ExpectedPreviewVertexCount +
                " | ExpectedPreviewTris=" + report.ExpectedPreviewTriangleCount +
                " | PreviewCountParity=" + report.PreviewCountParity +
                " | ExportV=" + report.ExportVertexCount +
                " | ExportF=" + report.ExportFaceCount +
                " | ExportCountParity=" + report.ExportCountParity +
                " | BoundaryRef=" + report.BoundaryReference +
                " | BoundaryExport=" + report.BoundaryExport +
                " | BoundaryParity=" + report.BoundaryParity +
                " | BBoxMaxDelta=" + report.BoundingBoxMaxDelta.ToString("0.######") +
                " | BBoxParity=" + report.BoundingBoxParity +
                " | ExportValid=" + report.ExportValid +
                " | ExportNormalsPresent=" + report.ExportNormalsPresent +
                " | ReadyForStaticOwnership=" + report.ReadyForStaticOwnership);
            // Timing line only when TotalVerifyMs is positive. Null boundary sources show as
            // "Unknown", as does a blank DominantStage.
            if (report.TotalVerifyMs > 0)
            {
                Write(scope,
                    "  -> Static timings | RefBoundary=" + report.ReferenceBoundaryCountMs +
                    "ms | ExportBoundary=" + report.ExportBoundaryCountMs +
                    "ms | BoundingBox=" + report.BoundingBoxMs +
                    "ms | Total=" + report.TotalVerifyMs +
                    "ms | RefBoundarySource=" + (report.ReferenceBoundarySource ?? "Unknown") +
                    " | ExportBoundarySource=" + (report.ExportBoundarySource ?? "Unknown") +
                    " | DominantStage=" + (string.IsNullOrWhiteSpace(report.DominantStage) ? "Unknown" : report.DominantStage) +
                    " | DominantStageMs=" + report.DominantStageMs);
            }
        }

        /// <summary>
        /// Compares legacy and FAM results. Angles are printed with exactly three decimals via the
        /// "0.000" format.
        /// </summary>
        public static void WriteFaceAdjacencyParitySummary(string scope, string label, FaceAdjacencyReadOnlyParityReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM ReadOnly Parity") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM ReadOnly Parity") +
                " | Success=" + report.Success +
                " | FaceCountParity=" + report.FaceCountParity +
                " | VertexCountParity=" + report.VertexCountParity +
                " | BoundaryLegacy=" + report.BoundaryVertsLegacy +
                " | BoundaryFAM=" + report.BoundaryVertsFAM +
                " | FaceSamples=" + report.FaceNormalSampleCount +
                " | FaceAvgDeg=" + report.AvgFaceNormalAngleDeg.ToString("0.000") +
                " | FaceMaxDeg=" + report.MaxFaceNormalAngleDeg.ToString("0.000") +
                " | VertexSamples=" + report.VertexNormalSampleCount +
                " | VertexAvgDeg=" + report.AvgVertexNormalAngleDeg.ToString("0.000") +
                " | VertexMaxDeg=" + report.MaxVertexNormalAngleDeg.ToString("0.000"));
            // Same six-message cap as the build summary, with "more parity messages" as the tail
            // text.
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more parity messages");
            }
        }

        /// <summary>
        /// Drops negative values, sorts the rest largest first, and numbers them from 1. For
        /// example, {A:5, B:-1, C:12} logs the header, then "#1 C = 12ms" and "#2 A = 5ms". Nothing
        /// at all is logged, not even the header, when timings is null or no entry survives the
        /// filter. A blank header falls back to the default text.
        /// </summary>
        public static void WriteRankedTimings(string scope, IEnumerable<KeyValuePair<string, long>> timings, string header = "Top reset timings:")
        {
            if (timings == null)
                return;

            var ranked = timings
                .Where(kv => kv.Value >= 0)
                .OrderByDescending(kv => kv.Value)
                .ToList();

            if (ranked.Count == 0)
                return;

            Write(scope, string.IsNullOrWhiteSpace(header) ? "Top reset timings:" : header);
            for (int i = 0; i < ranked.Count; i++)
                Write(scope, "  #" + (i + 1).ToString() + " " + ranked[i].Key + " = " + ranked[i].Value + "ms");
        }

        /// <summary>
        /// Null report logs only "&lt;null&gt;". Otherwise before/after pairs for faces, vertices
        /// and frontier are printed side by side for comparison.
        /// </summary>
        public static void WriteFaceAdjacencyGrowthSummary(string scope, string label, FaceAdjacencyFrontierGrowthReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Frontier Growth") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Frontier Growth") +
                " | Success=" + report.Success +
                " | SkippedNoBoundary=" + report.SkippedNoBoundary +
                " | GrowthBudget=" + report.GrowthBudget +
                " | AttemptedEdges=" + report.AttemptedEdges +
                " | AppendedFaces=" + report.AppendedFaces +
                " | AppendedVertices=" + report.AppendedVertices +
                " | FacesBefore=" + report.FaceCountBefore +
                " | FacesAfter=" + report.FaceCountAfter +
                " | VertsBefore=" + report.VertexCountBefore +
                " | VertsAfter=" + report.VertexCountAfter +
                " | FrontierBefore=" + report.FrontierBefore +
                " | FrontierAfter=" + report.FrontierAfter +
                " | AdjacencyParity=" + report.AdjacencyParity +
                " | InvalidAdj=" + report.InvalidAdjacencyCount +
                " | FrontierParity=" + report.FrontierParity +
                " | FrontierExpected=" + report.FrontierExpected +
                " | PreviewCountParity=" + report.PreviewCountParity +
                " | ExportCountParity=" + report.ExportCountParity +
                " | ExportValid=" + report.ExportValid +
                " | MutationProbeReady=" + report.MutationProbeReady);
            // Caps growth messages at six plus a count of the remainder.
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more growth messages");
            }
        }

        /// <summary>
        /// Null report logs only "&lt;null&gt;". Face slots and live faces are reported separately,
        /// before and after refinement.
        /// </summary>
        public static void WriteFaceAdjacencyRefineSummary(string scope, string label, FaceAdjacencyInteriorRefinementReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Interior Refinement") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Interior Refinement") +
                " | Success=" + report.Success +
                " | SkippedNoInterior=" + report.SkippedNoInterior +
                " | RefinementBudget=" + report.RefinementBudget +
                " | CandidateFaces=" + report.CandidateFaces +
                " | RefinedFaces=" + report.RefinedFaces +
                " | DeadParents=" + report.DeadParents +
                " | AppendedFaces=" + report.AppendedFaces +
                " | AppendedVertices=" + report.AppendedVertices +
                " | FaceSlotsBefore=" + report.FaceSlotsBefore +
                " | FaceSlotsAfter=" + report.FaceSlotsAfter +
                " | LiveFacesBefore=" + report.LiveFacesBefore +
                " | LiveFacesAfter=" + report.LiveFacesAfter +
                " | VertsBefore=" + report.VertexCountBefore +
                " | VertsAfter=" + report.VertexCountAfter +
                " | FrontierBefore=" + report.FrontierBefore +
                " | FrontierAfter=" + report.FrontierAfter +
                " | AdjacencyParity=" + report.AdjacencyParity +
                " | InvalidAdj=" + report.InvalidAdjacencyCount +
                " | FrontierParity=" + report.FrontierParity +
                " | FrontierExpected=" + report.FrontierExpected +
                " | PreviewCountParity=" + report.PreviewCountParity +
                " | ExportCountParity=" + report.ExportCountParity +
                " | ExportValid=" + report.ExportValid +
                " | MutationProbeReady=" + report.MutationProbeReady);
            // Caps refinement messages at six, with a remainder line tagged "refine".
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more refine messages");
            }
        }

        /// <summary>
        /// Null Source prints "&lt;null&gt;", a null Reason prints empty, and a blank DominantStage
        /// prints "Unknown".
        /// </summary>
        public static void WriteFaceAdjacencyEdgeCutoverSummary(string scope, string label, FaceAdjacencyEdgeCutoverReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Edge Cutover") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Edge Cutover") +
                " | Success=" + report.Success +
                " | Source=" + (report.Source ?? "<null>") +
                " | MeshValid=" + report.MeshValid +
                " | FaceCount=" + report.FaceCount +
                " | ExpectedFaceCount=" + report.ExpectedFaceCount +
                " | FaceCountParity=" + report.FaceCountParity +
                " | RuntimeFaceCount=" + report.RuntimeFaceCount +
                " | RuntimeFaceCountParity=" + report.RuntimeFaceCountParity +
                " | EdgeCount=" + report.EdgeCount +
                " | ExpectedEdgeCount=" + report.ExpectedEdgeCount +
                " | EdgeCountParity=" + report.EdgeCountParity +
                " | RuntimeEdgeCount=" + report.RuntimeEdgeCount +
                " | RuntimeEdgeCountParity=" + report.RuntimeEdgeCountParity +
                " | BoundaryEdgeSlots=" + report.BoundaryEdgeSlots +
                " | SharpLineSlots=" + report.SharpLineSlots +
                " | SharpLineCountParity=" + report.SharpLineCountParity +
                " | ReadyForReadOnlyCutover=" + report.ReadyForReadOnlyCutover +
                " | DominantStage=" + (string.IsNullOrWhiteSpace(report.DominantStage) ? "Unknown" : report.DominantStage) +
                " | DominantStageMs=" + report.DominantStageMs +
                " | Reason=" + (report.Reason ?? string.Empty));
            // Edge timing line appears only when TotalBuildMs is positive.
            if (report.TotalBuildMs > 0)
            {
                Write(scope,
                    "  -> Edge timings | AdjacentFaces=" + report.AdjacentFaceBuildMs +
                    "ms | EdgeTopology=" + report.EdgeTopologyBuildMs +
                    "ms | SharpEdges=" + report.SharpEdgePreviewMs +
                    "ms | Total=" + report.TotalBuildMs + "ms");
            }
        }

        /// <summary>
        /// Null report logs only "&lt;null&gt;". Magnitude and difference values keep six decimals,
        /// and angles keep up to three.
        /// </summary>
        public static void WriteFaceAdjacencySimulationProbeSummary(string scope, string label, FaceAdjacencySimulationProbeReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Simulation Probe") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Simulation Probe") +
                " | Success=" + report.Success +
                " | RequestedSamples=" + report.RequestedSamples +
                " | SampledVertices=" + report.SampledVertices +
                " | BoundarySamples=" + report.BoundarySamples +
                " | EffectiveSamples=" + report.EffectiveSamples +
                " | SaturatedLegacySamples=" + report.SaturatedLegacySamples +
                " | CountParityMatches=" + report.CountParityMatches +
                " | MaxNeighborCountDelta=" + report.MaxNeighborCountDelta +
                " | BoundaryParity=" + report.BoundaryParity +
                " | AvgLegacyDeltaMag=" + report.AvgLegacyDeltaMagnitude.ToString("0.######") +
                " | AvgFamDeltaMag=" + report.AvgFamDeltaMagnitude.ToString("0.######") +
                " | AvgDeltaDiff=" + report.AvgDeltaDifference.ToString("0.######") +
                " | MaxDeltaDiff=" + report.MaxDeltaDifference.ToString("0.######") +
                " | AvgAngleDeg=" + report.AvgDirectionAngleDegrees.ToString("0.###") +
                " | MaxAngleDeg=" + report.MaxDirectionAngleDegrees.ToString("0.###") +
                " | DeltaParity=" + report.DeltaParity +
                " | BehaviorParityReady=" + report.BehaviorParityReady);
            // Caps simulation-probe messages at six, with a remainder line.
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more simulation-probe messages");
            }
        }

        /// <summary>
        /// Null Source prints "&lt;null&gt;", while null PrepMode and fallback reason print empty
        /// strings.
        /// </summary>
        public static void WriteFaceAdjacencyKernelPrepSummary(string scope, string label, FaceAdjacencyKernelPrepReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Kernel Prep") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Kernel Prep") +
                " | Success=" + report.Success +
                " | Source=" + (report.Source ?? "<null>") +
                " | PrepMode=" + (report.PrepMode ?? string.Empty) +
                " | VertexCount=" + report.VertexCount +
                " | MaxFamNeighborCount=" + report.MaxFamNeighborCount +
                " | LegacyCapacity=" + report.LegacyCapacity +
                " | OverflowVerts=" + report.OverflowVerts +
                " | BoundaryParity=" + report.BoundaryParity +
                " | CountParity=" + report.CountParity +
                " | CountParityMatches=" + report.CountParityMatches +
                " | MaxNeighborCountDelta=" + report.MaxNeighborCountDelta +
                " | PreparedNeighborEntries=" + report.PreparedNeighborEntries +
                " | ConnectedRows=" + report.ConnectedRows +
                " | ConnectedCols=" + report.ConnectedCols +
                " | FallbackRequired=" + report.FallbackRequired +
                " | RecommendedFallbackReason=" + (report.RecommendedFallbackReason ?? string.Empty));
            // Caps kernel-prep messages at six, with a remainder line.
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more kernel-prep messages");
            }
        }

        /// <summary>
        /// Uses Activated rather than Success as its headline flag. Null Source prints
        /// "&lt;null&gt;", and null Kernels or FallbackReason print empty.
        /// </summary>
        public static void WriteFaceAdjacencyKernelCutoverSummary(string scope, string label, FaceAdjacencyKernelCutoverReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Kernel Cutover") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Kernel Cutover") +
                " | Activated=" + report.Activated +
                " | Source=" + (report.Source ?? "<null>") +
                " | Kernels=" + (report.Kernels ?? string.Empty) +
                " | FallbackReason=" + (report.FallbackReason ?? string.Empty) +
                " | ConnectedRows=" + report.ConnectedRows +
                " | ConnectedCols=" + report.ConnectedCols);
            // Caps kernel-cutover messages at six, with a remainder line.
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more kernel-cutover messages");
            }
        }

        /// <summary>
        /// Null report logs only "&lt;null&gt;". Unlike the cutover summaries, a null Source here
        /// prints as an empty string.
        /// </summary>
        public static void WriteFaceAdjacencyResetAuthoritySummary(string scope, string label, FaceAdjacencyResetAuthorityReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Reset Authority") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Reset Authority") +
                " | Activated=" + report.Activated +
                " | Source=" + (report.Source ?? string.Empty) +
                " | MeshValid=" + report.AuthorityMeshValid +
                " | MeshV=" + report.AuthorityMeshVertexCount +
                " | MeshF=" + report.AuthorityMeshFaceCount +
                " | PreviewOwnedByFAM=" + report.PreviewOwnedByFAM +
                " | EdgeOwnedByFAM=" + report.EdgeOwnedByFAM +
                " | OneRingOwnedByFAM=" + report.OneRingOwnedByFAM +
                " | SpatialHashFromAuthorityMesh=" + report.SpatialHashBuiltFromAuthorityMesh +
                " | PainterlyMeshFromAuthorityMesh=" + report.PainterlyMeshBuiltFromAuthorityMesh +
                " | BorderRangeFromAuthorityMesh=" + report.BorderRangeBuiltFromAuthorityMesh +
                " | LegacyShadowAvailable=" + report.LegacyShadowAvailable +
                " | HalfEdgeFallbackAvailable=" + report.HalfEdgeFallbackAvailable +
                " | AuthorityReady=" + report.AuthorityReady +
                " | Reason=" + (report.Reason ?? string.Empty));
            // Caps reset-authority messages at six, with a remainder line.
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more reset-authority messages");
            }
        }

        /// <summary>
        /// Null report logs only "&lt;null&gt;". Null Source, Mode and Reason all print as empty
        /// strings.
        /// </summary>
        public static void WriteFaceAdjacencyLegacyQuarantineSummary(string scope, string label, FaceAdjacencyLegacyQuarantineReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Legacy Quarantine") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Legacy Quarantine") +
                " | Activated=" + report.Activated +
                " | Source=" + (report.Source ?? string.Empty) +
                " | Mode=" + (report.Mode ?? string.Empty) +
                " | DebugCompareEnabled=" + report.DebugCompareEnabled +
                " | MeshValid=" + report.AuthorityMeshValid +
                " | MeshV=" + report.AuthorityMeshVertexCount +
                " | MeshF=" + report.AuthorityMeshFaceCount +
                " | LegacyRuntimeBuilt=" + report.LegacyRuntimeBuilt +
                " | HalfEdgeRuntimeBuilt=" + report.HalfEdgeRuntimeBuilt +
                " | BorderRangeAvailable=" + report.BorderRangeAvailable +
                " | BoundaryReady=" + report.BoundaryReady +
                " | ReadyForDeletion=" + report.ReadyForDeletion +
                " | Reason=" + (report.Reason ?? string.Empty));
            // Caps legacy-quarantine messages at six, with a remainder line.
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more legacy-quarantine messages");
            }
        }

        /// <summary>
        /// Null report logs only "&lt;null&gt;". Otherwise readiness flags are printed alongside
        /// Reason, which defaults to empty.
        /// </summary>
        public static void WriteFaceAdjacencyDeletionReadinessSummary(string scope, string label, FaceAdjacencyDeletionReadinessReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Deletion Readiness") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Deletion Readiness") +
                " | Activated=" + report.Activated +
                " | Source=" + (report.Source ?? string.Empty) +
                " | ProductionAuthorityReady=" + report.ProductionAuthorityReady +
                " | LegacyBoundaryReady=" + report.LegacyBoundaryReady +
                " | OneRingFallbackRequired=" + report.OneRingFallbackRequired +
                " | LegacyRuntimeStillBuilt=" + report.LegacyRuntimeStillBuilt +
                " | HalfEdgeRuntimeStillBuilt=" + report.HalfEdgeRuntimeStillBuilt +
                " | DeletionReady=" + report.DeletionReady +
                " | Reason=" + (report.Reason ?? string.Empty));
            // Caps deletion-readiness messages at six, with a remainder line.
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more deletion-readiness messages");
            }
        }

        /// <summary>
        /// Null report logs only "&lt;null&gt;". A null RemainingLegacySurface and a null Reason
        /// each print as empty.
        /// </summary>
        public static void WriteFaceAdjacencyDeletionExecutionSummary(string scope, string label, FaceAdjacencyDeletionExecutionReport report)
        {
            if (report == null)
            {
                Write(scope, (label ?? "FAM Deletion Execution") + ": <null>");
                return;
            }

            Write(scope,
                (label ?? "FAM Deletion Execution") +
                " | Activated=" + report.Activated +
                " | Source=" + (report.Source ?? string.Empty) +
                " | ReadOnlyHelperLastResortDeleted=" + report.ReadOnlyHelperLastResortDeleted +
                " | EdgeCutoverReady=" + report.EdgeCutoverReady +
                " | RuntimeBoundaryRetained=" + report.RuntimeBoundaryRetained +
                " | OneRingFallbackRetained=" + report.OneRingFallbackRetained +
                " | ExecutionReady=" + report.ExecutionReady +
                " | RemainingLegacySurface=" + (report.RemainingLegacySurface ?? string.Empty) +
                " | Reason=" + (report.Reason ?? string.Empty));
            // Caps deletion-execution messages at six, with a remainder line.
            if (report.Messages != null && report.Messages.Count > 0)
            {
                int count = Math.Min(6, report.Messages.Count);
                for (int i = 0; i < count; i++)
                    Write(scope, "  -> " + report.Messages[i]);
                if (report.Messages.Count > count)
                    Write(scope, "  -> ... " + (report.Messages.Count - count) + " more deletion-execution messages");
            }
        }

        /// <summary>
        /// Takes loose values instead of a report object. A null mesh prints "Mesh=&lt;null&gt;",
        /// and otherwise vertex count, face count and IsValid are inlined. Null source prints
        /// "&lt;null&gt;" and null reason prints empty.
        /// </summary>
        public static void WriteFaceAdjacencyStaticCutoverSummary(string scope, string label, bool activated, string source, Mesh mesh, bool previewPublishAttempted, string reason)
        {
            string meshSummary = mesh == null
                ? "Mesh=<null>"
                : $"MeshV={mesh.Vertices.Count} | MeshF={mesh.Faces.Count} | MeshValid={mesh.IsValid}";

            Write(scope,
                (label ?? "FAM Static Cutover") +
                " | Activated=" + activated +
                " | Source=" + (source ?? "<null>") +
                " | " + meshSummary +
                " | PreviewPublishAttempted=" + previewPublishAttempted +
                " | Reason=" + (reason ?? string.Empty));
        }
    }
}
