/*
 * Builds the legacy PainterlyMesh runtime, with its half-edge data, from a Rhino authority mesh
 * behind one entry point, and reports whether the result is complete. BuildRuntimeMesh first fills
 * the report with facts about the authority mesh. It then runs the legacy build and derives
 * readiness flags from what that build produced. The mesh and report are returned together in a
 * result object.
 */
using System;
using System.Collections.Generic;
using ILGPU.Runtime;
using Rhino.Geometry;
using PainterlyMesh = Aurora.PainterlyTypes.PainterlyMesh;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Carries the outcome of one quarantine build. Setters are internal, so only code in this
    /// assembly fills the values, while any holder of the report can append to Messages.
    /// </summary>
    public sealed class FaceAdjacencyLegacyQuarantineReport
    {
        public bool Activated { get; internal set; }
        public string Source { get; internal set; }
        public string Mode { get; internal set; }
        public bool DebugCompareEnabled { get; internal set; }
        public bool AuthorityMeshValid { get; internal set; }
        public int AuthorityMeshVertexCount { get; internal set; }
        public int AuthorityMeshFaceCount { get; internal set; }
        public bool LegacyRuntimeBuilt { get; internal set; }
        public bool HalfEdgeRuntimeBuilt { get; internal set; }
        public bool BorderRangeAvailable { get; internal set; }
        public bool BoundaryReady { get; internal set; }
        public bool ReadyForDeletion { get; internal set; }
        public string Reason { get; internal set; }
        public List<string> Messages { get; } = new List<string>();
    }

    /// <summary>
    /// Pairs the built mesh with its report; RuntimeMesh is returned even when the report says the
    /// boundary is not ready.
    /// </summary>
    public sealed class FaceAdjacencyLegacyQuarantineResult
    {
        public PainterlyMesh RuntimeMesh { get; internal set; }
        public FaceAdjacencyLegacyQuarantineReport Report { get; internal set; }
    }

    public static class FaceAdjacencyLegacyQuarantine
    {
        /// <summary>
        /// A null mesh or accelerator throws before any work. A build that returns normally always
        /// yields a result, ready or not, so callers must check Report.BoundaryReady.
        /// </summary>
        public static FaceAdjacencyLegacyQuarantineResult BuildRuntimeMesh(
            Mesh authorityMesh,
            Accelerator accelerator,
            string source,
            Action<float, string> progress,
            bool debugCompareEnabled)
        {
            if (authorityMesh == null)
                throw new ArgumentNullException(nameof(authorityMesh));
            if (accelerator == null)
                throw new ArgumentNullException(nameof(accelerator));

            // Activated is always true here, so BoundaryReady turns on the four remaining flags.
            var report = new FaceAdjacencyLegacyQuarantineReport
            {
                Activated = true,
                Source = source ?? string.Empty,
                Mode = "QuarantinedLegacyBoundary",
                DebugCompareEnabled = debugCompareEnabled,
                AuthorityMeshValid = authorityMesh.IsValid,
                AuthorityMeshVertexCount = authorityMesh.Vertices.Count,
                AuthorityMeshFaceCount = authorityMesh.Faces.Count,
                Reason = "Routing the remaining legacy PainterlyMesh / half-edge runtime build through a single quarantine boundary."
            };

            try
            {
                // The fixed arguments are passed through unchanged, and progress is forwarded to
                // the legacy build.
                var runtimeMesh = PainterlyMesh.FromRhinoMesh(
                    authorityMesh,
                    accelerator,
                    16,
                    25,
                    true,
                    progress,
                    false,
                    false);

                report.LegacyRuntimeBuilt = runtimeMesh != null;
                report.HalfEdgeRuntimeBuilt = runtimeMesh != null &&
                                             runtimeMesh.HalfEdges != null &&
                                             runtimeMesh.HalfEdges.hostHalfEdge != null;
                // The border-range cache must have exactly one entry per authority vertex; 500
                // vertices need a 500-element array, and any other length counts as unavailable.
                report.BorderRangeAvailable = runtimeMesh != null &&
                                              runtimeMesh.Vertices != null &&
                                              runtimeMesh.Vertices.hostBorderRange != null &&
                                              runtimeMesh.Vertices.hostBorderRange.Length == authorityMesh.Vertices.Count;
                report.BoundaryReady =
                    report.Activated &&
                    report.AuthorityMeshValid &&
                    report.LegacyRuntimeBuilt &&
                    report.HalfEdgeRuntimeBuilt &&
                    report.BorderRangeAvailable;
                // This method never sets ReadyForDeletion to true.
                report.ReadyForDeletion = false;

                // Each failed flag adds its own message, so several can appear together.
                if (!report.BoundaryReady)
                {
                    if (!report.AuthorityMeshValid)
                        report.Messages.Add("Quarantine boundary received an invalid authority mesh.");
                    if (!report.LegacyRuntimeBuilt)
                        report.Messages.Add("Legacy PainterlyMesh runtime was not built.");
                    if (!report.HalfEdgeRuntimeBuilt)
                        report.Messages.Add("Legacy half-edge runtime is unavailable inside the quarantine boundary.");
                    if (!report.BorderRangeAvailable)
                        report.Messages.Add("Legacy border-range cache is unavailable inside the quarantine boundary.");
                }
                else
                {
                    report.Messages.Add("Remaining legacy PainterlyMesh / half-edge reset work is now routed through a single quarantine boundary.");
                    if (!debugCompareEnabled)
                        report.Messages.Add("Debug compare remains disabled by default in Patch L.");
                }

                return new FaceAdjacencyLegacyQuarantineResult
                {
                    RuntimeMesh = runtimeMesh,
                    Report = report
                };
            }
            catch (Exception ex)
            {
                // The throw statement rethrows the same exception with its original stack trace.
                report.Messages.Add("Legacy quarantine build failed: " + ex.Message);
                throw;
            }
        }
    }
}
