/*
 * Result records for a kernel preparation step and a kernel cutover step. They are plain property
 * bags whose setters are internal, so code in this assembly fills them and outside callers can
 * only read them. Each record carries its own Messages list for free-text notes.
 */
using System.Collections.Generic;
using PainterlyExpansion.PainterlyTypes;

namespace Aurora.MeshCore
{
    public sealed class FaceAdjacencyKernelPrepReport
    {
        public bool Success { get; internal set; }
        public string Source { get; internal set; }
        public string PrepMode { get; internal set; }
        public int VertexCount { get; internal set; }
        public int MaxFamNeighborCount { get; internal set; }
        public int LegacyCapacity { get; internal set; }
        public int OverflowVerts { get; internal set; }
        public bool BoundaryParity { get; internal set; }
        public bool CountParity { get; internal set; }
        public int CountParityMatches { get; internal set; }
        public int MaxNeighborCountDelta { get; internal set; }
        public int PreparedNeighborEntries { get; internal set; }
        public bool FallbackRequired { get; internal set; }
        public string RecommendedFallbackReason { get; internal set; }
        public int ConnectedRows { get; internal set; }
        public int ConnectedCols { get; internal set; }

        /// <summary>
        /// Both the getter and the setter are internal, so the prepared topology is reachable only
        /// inside this assembly and never appears on the public surface.
        /// </summary>
        internal VertexTopology PreparedVertexTopology { get; set; }

        /// <summary>
        /// The list is created with the report and exposed through a getter only, so callers add to
        /// it rather than replacing it.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();
    }

    public sealed class FaceAdjacencyKernelCutoverReport
    {
        public bool Activated { get; internal set; }
        public string Source { get; internal set; }
        public string Kernels { get; internal set; }
        public string FallbackReason { get; internal set; }
        public int ConnectedRows { get; internal set; }
        public int ConnectedCols { get; internal set; }

        public List<string> Messages { get; } = new List<string>();
    }
}
