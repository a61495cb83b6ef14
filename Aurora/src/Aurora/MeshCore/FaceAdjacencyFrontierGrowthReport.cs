/*
 * Holds the result of one frontier growth step: the growth budget and attempts, before and after
 * counts for faces, vertices and frontier, and adjacency, frontier, preview and export checks. It
 * also records whether a mutation probe may proceed. Only this assembly can set the values.
 */
using System.Collections.Generic;

namespace Aurora.MeshCore
{
    public sealed class FaceAdjacencyFrontierGrowthReport
    {
        public bool Success { get; internal set; }
        public bool SkippedNoBoundary { get; internal set; }

        public int GrowthBudget { get; internal set; }
        public int AttemptedEdges { get; internal set; }
        public int AppendedFaces { get; internal set; }
        public int AppendedVertices { get; internal set; }

        public int FaceCountBefore { get; internal set; }
        public int FaceCountAfter { get; internal set; }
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
        /// The getter returns the same list each time, starting empty. Callers add to it rather
        /// than replace it.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();
    }
}
