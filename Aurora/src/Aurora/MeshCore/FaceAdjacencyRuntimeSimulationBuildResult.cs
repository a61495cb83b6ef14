/*
 * Holds the report and the result of building a simulation mesh from a face-adjacency runtime. The
 * report keeps topology counts, per-stage timings, border-distance details and free-text messages.
 * The result bundles the built PainterlyMesh with that report, a two-dimensional connected-vertex
 * table and an array of counts. All setters are internal, so only code in the same assembly can
 * fill these objects, while other callers can only read them.
 */
using System.Collections.Generic;
using Aurora.PainterlyTypes;
using PainterlyExpansion.PainterlyTypes;

namespace Aurora.MeshCore
{
    public sealed class FaceAdjacencyRuntimeSimulationBuildReport
    {
        /// <summary>
        /// Like every setter in this class, it is internal: writable only inside this assembly.
        /// </summary>
        public bool Success { get; internal set; }
        public string Source { get; internal set; }
        public int VertexCount { get; internal set; }
        public int FaceCount { get; internal set; }
        public int HalfEdgeCount { get; internal set; }
        public int UniqueEdgeCount { get; internal set; }
        public int BoundaryEdgeCount { get; internal set; }
        public int InteriorEdgeCount { get; internal set; }
        public int ConnectedCols { get; internal set; }
        public int ConnectedFaceCols { get; internal set; }
        public int MaxNeighborCount { get; internal set; }
        public int MaxIncidentFaceCount { get; internal set; }
        public bool RuntimeOwnedByFAM { get; internal set; }
        public long ExtractRuntimeArraysMs { get; internal set; }
        public long CountTopologyMs { get; internal set; }
        public long BuildVertexTablesMs { get; internal set; }
        public long BuildBorderGraphMs { get; internal set; }
        public long BorderDistanceMs { get; internal set; }
        public long BorderDistanceWaitMs { get; internal set; }
        public long BorderDistanceOverlapMs { get; internal set; }
        public long BuildHalfEdgesMs { get; internal set; }
        public long PainterlyMeshBuildMs { get; internal set; }
        public long TotalBuildMs { get; internal set; }
        public int BorderGraphEdgeCount { get; internal set; }
        public int BorderDistanceGpuSweepCount { get; internal set; }
        public float AverageEdgeLengthEstimate { get; internal set; }
        public string BorderDistanceSource { get; internal set; }
        public bool BorderDistanceGpuAccepted { get; internal set; }
        public bool BorderDistanceCpuFallbackUsed { get; internal set; }
        public string DominantStage { get; internal set; }
        public long DominantStageMs { get; internal set; }
        public string Reason { get; internal set; }
        /// <summary>
        /// Has a getter only and is created with each report, so callers can add messages but
        /// cannot replace the list or set it to null.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();
    }

    public sealed class FaceAdjacencyRuntimeSimulationBuildResult
    {
        public PainterlyMesh RuntimeMesh { get; internal set; }
        public FaceAdjacencyRuntimeSimulationBuildReport Report { get; internal set; }
        /// <summary>
        /// A rectangular int array: every row has the same length, whatever the counts in
        /// ConnectedVertexCounts.
        /// </summary>
        public int[,] ConnectedVertices { get; internal set; }
        public int[] ConnectedVertexCounts { get; internal set; }
    }
}
