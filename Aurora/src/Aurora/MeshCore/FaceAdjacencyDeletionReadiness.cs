/*
 * Judges whether the legacy reset and runtime code has shrunk to a single quarantined boundary so
 * that deletion can begin. Evaluate folds an authority report, a quarantine report and two kernel
 * reports into one readiness report, reading each null input in a fixed way, and then explains the
 * verdict in messages. FaceAdjacencyDeletionExecution.Evaluate later reads its Source,
 * LegacyRuntimeStillBuilt and OneRingFallbackRequired values.
 */
using System.Collections.Generic;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Values are set inside the assembly by Evaluate; callers only read them and Messages.
    /// </summary>
    public sealed class FaceAdjacencyDeletionReadinessReport
    {
        public bool Activated { get; internal set; }
        public string Source { get; internal set; }
        public bool ProductionAuthorityReady { get; internal set; }
        public bool LegacyBoundaryReady { get; internal set; }
        public bool OneRingFallbackRequired { get; internal set; }
        public bool LegacyRuntimeStillBuilt { get; internal set; }
        public bool HalfEdgeRuntimeStillBuilt { get; internal set; }
        public bool DeletionReady { get; internal set; }
        public string Reason { get; internal set; }
        public List<string> Messages { get; } = new List<string>();
    }

    public static class FaceAdjacencyDeletionReadiness
    {
        public static FaceAdjacencyDeletionReadinessReport Evaluate(
            FaceAdjacencyResetAuthorityReport authorityReport,
            FaceAdjacencyLegacyQuarantineReport legacyReport,
            FaceAdjacencyKernelPrepReport kernelPrepReport,
            FaceAdjacencyKernelCutoverReport kernelCutoverReport)
        {
            // A missing legacy report counts as a ready boundary, while a missing authority report
            // means authority is not ready. The one-ring fallback is required when kernel prep
            // asks for it, or when the cutover report was not activated and its Source is exactly
            // "LegacyFallback" under an ordinal comparison.
            FaceAdjacencyDeletionReadinessReport report = new FaceAdjacencyDeletionReadinessReport
            {
                Activated = authorityReport != null || legacyReport != null,
                Source = authorityReport?.Source ?? legacyReport?.Source ?? string.Empty,
                ProductionAuthorityReady = authorityReport != null && authorityReport.AuthorityReady,
                LegacyBoundaryReady = legacyReport == null || legacyReport.BoundaryReady,
                OneRingFallbackRequired =
                    (kernelPrepReport != null && kernelPrepReport.FallbackRequired) ||
                    (kernelCutoverReport != null && !kernelCutoverReport.Activated &&
                     string.Equals(kernelCutoverReport.Source, "LegacyFallback", System.StringComparison.Ordinal)),
                LegacyRuntimeStillBuilt = legacyReport != null && legacyReport.LegacyRuntimeBuilt,
                HalfEdgeRuntimeStillBuilt = legacyReport != null && legacyReport.HalfEdgeRuntimeBuilt,
                Reason = "Evaluating whether the quarantined legacy boundary is now small enough to begin deletion work."
            };

            // The half-edge and legacy runtime flags are recorded but never gate readiness; only
            // the four listed conditions do.
            report.DeletionReady = report.Activated
                && report.ProductionAuthorityReady
                && report.LegacyBoundaryReady
                && !report.OneRingFallbackRequired;

            // Every failed condition is reported, not just the first, and the method returns
            // before any success message is added.
            if (!report.DeletionReady)
            {
                if (!report.Activated)
                    report.Messages.Add("Deletion readiness was not activated because the FAM authority path did not run.");
                if (!report.ProductionAuthorityReady)
                    report.Messages.Add("Production reset/runtime authority is not yet fully owned by FAM.");
                if (!report.LegacyBoundaryReady)
                    report.Messages.Add("The quarantined legacy boundary is not healthy enough to serve as the sole retained deletion boundary.");
                if (report.OneRingFallbackRequired)
                    report.Messages.Add("Deletion is blocked because live one-ring kernels still require the legacy fallback path for this reset case.");
                return report;
            }

            // On success, the messages differ only in whether a quarantine report was supplied.
            if (legacyReport != null)
            {
                report.Messages.Add("Production reset/runtime authority is ready and the remaining legacy path is confined to one quarantine boundary.");
                report.Messages.Add("Patch M can now target deletion work from that boundary without changing the current FAM authority path.");
            }
            else
            {
                report.Messages.Add("Production reset/runtime authority is fully owned by FAM and no quarantined legacy boundary remains.");
                report.Messages.Add("Final retirement work can complete without keeping the old PainterlyMesh / half-edge reset boundary alive.");
            }

            return report;
        }
    }
}
