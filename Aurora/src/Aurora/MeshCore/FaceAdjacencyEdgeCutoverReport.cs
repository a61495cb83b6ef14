/*
 * Carries the results of an edge cutover check: counts paired with their expected values and
 * parity flags, boundary and sharp-line slot counts, per-stage timings with the slowest stage, and
 * an overall verdict. Properties are readable anywhere but set only within the assembly.
 */
namespace Aurora.MeshCore
{
    public sealed class FaceAdjacencyEdgeCutoverReport
    {
        public bool Success { get; internal set; }
        public string Source { get; internal set; }
        public bool MeshValid { get; internal set; }
        public int FaceCount { get; internal set; }
        public int ExpectedFaceCount { get; internal set; }
        public bool FaceCountParity { get; internal set; }
        public int RuntimeFaceCount { get; internal set; }
        public bool RuntimeFaceCountParity { get; internal set; }
        public int EdgeCount { get; internal set; }
        public int ExpectedEdgeCount { get; internal set; }
        public bool EdgeCountParity { get; internal set; }
        public int RuntimeEdgeCount { get; internal set; }
        public bool RuntimeEdgeCountParity { get; internal set; }
        public int BoundaryEdgeSlots { get; internal set; }
        public int SharpLineSlots { get; internal set; }
        public bool SharpLineCountParity { get; internal set; }
        public long AdjacentFaceBuildMs { get; internal set; }
        public long EdgeTopologyBuildMs { get; internal set; }
        public long SharpEdgePreviewMs { get; internal set; }
        public long TotalBuildMs { get; internal set; }
        public string DominantStage { get; internal set; }
        public long DominantStageMs { get; internal set; }
        /// <summary>
        /// FaceAdjacencyDeletionExecution.Evaluate reads this flag, together with Source, to set
        /// EdgeCutoverReady; a null report counts as not ready.
        /// </summary>
        public bool ReadyForReadOnlyCutover { get; internal set; }
        public string Reason { get; internal set; }
    }
}
