/*
 * Holds the outcome of an interior refinement probe: the budget, counts of candidate, refined,
 * dead-parent and appended elements, before and after totals, the parity and validity checks, and
 * free-text messages.
 */
using System.Collections.Generic;

namespace Aurora.MeshCore
{
    /// <summary>
    /// Setters are internal, so only code in the same assembly fills the report in; other callers
    /// can only read it.
    /// </summary>
    public sealed class FaceAdjacencyInteriorRefinementReport
    {
        public bool Success { get; internal set; }
        public bool SkippedNoInterior { get; internal set; }
        public int RefinementBudget { get; internal set; }
        public int CandidateFaces { get; internal set; }
        public int RefinedFaces { get; internal set; }
        public int DeadParents { get; internal set; }
        public int AppendedFaces { get; internal set; }
        public int AppendedVertices { get; internal set; }
        public int FaceSlotsBefore { get; internal set; }
        public int FaceSlotsAfter { get; internal set; }
        public int LiveFacesBefore { get; internal set; }
        public int LiveFacesAfter { get; internal set; }
        public int VertexCountBefore { get; internal set; }
        public int VertexCountAfter { get; internal set; }
        public int FrontierBefore { get; internal set; }
        public int FrontierAfter { get; internal set; }
        public bool AdjacencyParity { get; internal set; }
        public int InvalidAdjacencyCount { get; internal set; }
        public bool FrontierParity { get; internal set; }
        public int FrontierExpected { get; internal set; }
        public bool PreviewCountParity { get; internal set; }
        public bool ExportCountParity { get; internal set; }
        public bool ExportValid { get; internal set; }
        public bool MutationProbeReady { get; internal set; }
        /// <summary>
        /// The list is created with the report and cannot be replaced, but entries can still be
        /// added through it.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();
    }
}
