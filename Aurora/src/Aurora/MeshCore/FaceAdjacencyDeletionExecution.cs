/*
 * Decides whether the last read-only half-edge fallback is gone from the reset path and summarizes
 * what legacy surface is still kept. Evaluate combines a deletion-readiness report, an
 * edge-cutover report and a caller-supplied flag into one execution report. Either report may be
 * null, and a missing report reads as not ready or not retained.
 */
using System.Collections.Generic;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Properties can be set only inside the assembly, which here means by Evaluate; Messages is
    /// filled in place.
    /// </summary>
    public sealed class FaceAdjacencyDeletionExecutionReport
    {
        public bool Activated { get; internal set; }
        public string Source { get; internal set; }
        public bool ReadOnlyHelperLastResortDeleted { get; internal set; }
        public bool EdgeCutoverReady { get; internal set; }
        public bool RuntimeBoundaryRetained { get; internal set; }
        public bool OneRingFallbackRetained { get; internal set; }
        public bool ExecutionReady { get; internal set; }
        public string RemainingLegacySurface { get; internal set; }
        public string Reason { get; internal set; }
        public List<string> Messages { get; } = new List<string>();
    }

    public static class FaceAdjacencyDeletionExecution
    {
        public static FaceAdjacencyDeletionExecutionReport Evaluate(
            FaceAdjacencyDeletionReadinessReport readinessReport,
            FaceAdjacencyEdgeCutoverReport edgeCutoverReport,
            bool readOnlyHelperLastResortDeleted)
        {
            // Activated needs at least one report. Source comes from the readiness report first,
            // then from the cutover report, and is empty when neither supplies one.
            FaceAdjacencyDeletionExecutionReport report = new FaceAdjacencyDeletionExecutionReport
            {
                Activated = readinessReport != null || edgeCutoverReport != null,
                Source = readinessReport?.Source ?? edgeCutoverReport?.Source ?? string.Empty,
                ReadOnlyHelperLastResortDeleted = readOnlyHelperLastResortDeleted,
                EdgeCutoverReady = edgeCutoverReport != null && edgeCutoverReport.ReadyForReadOnlyCutover,
                RuntimeBoundaryRetained = readinessReport != null && readinessReport.LegacyRuntimeStillBuilt,
                OneRingFallbackRetained = readinessReport != null && readinessReport.OneRingFallbackRequired,
                Reason = "Evaluating whether the final retained legacy runtime boundary can now be removed from the reset path."
            };

            // The two retained flags never block execution; they only shape RemainingLegacySurface
            // and the messages.
            report.ExecutionReady = report.Activated
                && report.ReadOnlyHelperLastResortDeleted
                && report.EdgeCutoverReady;

            List<string> retainedSegments = new List<string>();
            if (report.RuntimeBoundaryRetained)
                retainedSegments.Add("RuntimePainterlyMeshBoundary");
            if (report.OneRingFallbackRetained)
                retainedSegments.Add("OneRingOverflowFallback");
            // When both are retained this gives
            // "RuntimePainterlyMeshBoundary,OneRingOverflowFallback"; when neither is, it gives
            // "None".
            report.RemainingLegacySurface = retainedSegments.Count == 0
                ? "None"
                : string.Join(",", retainedSegments);

            // Every failed condition adds its own message, so a call with no reports and the flag
            // false carries three.
            if (!report.ExecutionReady)
            {
                if (!report.Activated)
                    report.Messages.Add("Deletion execution was not activated because the FAM cutover path did not run.");
                if (!report.ReadOnlyHelperLastResortDeleted)
                    report.Messages.Add("The read-only half-edge last-resort fallback is still enabled.");
                if (!report.EdgeCutoverReady)
                    report.Messages.Add("Read-only edge helper cutover was not ready, so helper deletion is unsafe.");
                return report;
            }

            report.Messages.Add("Read-only half-edge last-resort fallback has been deleted from the reset path.");
            // The one-ring note is added only when the runtime boundary is also retained; without
            // the boundary, a retained one-ring fallback gets no message.
            if (report.RuntimeBoundaryRetained)
            {
                report.Messages.Add(
                    "The retained legacy surface is now confined to the quarantined PainterlyMesh runtime boundary." +
                    (report.OneRingFallbackRetained
                        ? " The overflow one-ring fallback still rides inside that boundary for guarded cases."
                        : string.Empty));
            }
            else
            {
                report.Messages.Add("No retained legacy surface remains after this deletion pass.");
            }

            return report;
        }
    }
}
