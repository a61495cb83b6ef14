/*
 * Carries the outcome of a face-adjacency build: the mesh, its validation report, several element
 * counts, per-stage timings, the dominant stage and the validation mode. Every setter is internal,
 * so code outside the assembly can only read the values.
 */
namespace Aurora.MeshCore {
    public sealed class FaceAdjacencyBuildResult {
        public FaceAdjacencyMesh Mesh { get; internal set; }
        public FaceAdjacencyValidationReport Validation { get; internal set; }

        public int BoundaryEdgeCount { get; internal set; }
        public int BoundaryVertexCount { get; internal set; }
        public int ProjectedRuntimeEdgeCount { get; internal set; }
        public int NonManifoldEdgeCount { get; internal set; }
        public int TriangleFaceCount { get; internal set; }

        public long MeshPrepMs { get; internal set; }
        public long VertexCopyMs { get; internal set; }
        public long EdgeRecordBuildMs { get; internal set; }
        public long EdgePartitionMs { get; internal set; }
        public long EdgeSortMs { get; internal set; }
        public long AdjacencyResolveMs { get; internal set; }
        public long FrontierPackMs { get; internal set; }
        public long ValidationMs { get; internal set; }
        public long TotalBuildMs { get; internal set; }
        public string DominantStage { get; internal set; }
        public long DominantStageMs { get; internal set; }
        public string ValidationMode { get; internal set; }

        /// <summary>
        /// Success needs all three: a mesh, a report, and a report marked valid. A null report
        /// gives false rather than throwing, because the null check short-circuits before IsValid
        /// is read.
        /// </summary>
        public bool Success => Mesh != null && Validation != null && Validation.IsValid;
    }
}
