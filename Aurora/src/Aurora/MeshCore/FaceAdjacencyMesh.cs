/*
 * Holds a source and working Rhino mesh beside host arrays of faces, vertices and frontier edges,
 * each with a count, capacity and write pointer. Setters are internal, and the only derived value
 * is HasBoundary.
 */
using PainterlyExpansion.PainterlyTypes;
using ILGPU.Runtime;
using Rhino;
using Rhino.Geometry;
using RhinoMesh = Rhino.Geometry.Mesh;

namespace Aurora.MeshCore
{
    public sealed class FaceAdjacencyMesh
    {
        public RhinoMesh SourceMesh { get; internal set; }
        public RhinoMesh WorkingMesh { get; internal set; }
        public GPUFace[] HostFaces { get; internal set; }
        public GPUVertex[] HostVertices { get; internal set; }
        public FrontierEdge[] HostFrontierEdges { get; internal set; }
        public int FaceCount { get; internal set; }
        public int VertexCount { get; internal set; }
        public int FrontierEdgeCount { get; internal set; }
        public int FaceCapacity { get; internal set; }
        public int VertexCapacity { get; internal set; }
        public int FrontierCapacity { get; internal set; }
        public int FaceWritePtr { get; internal set; }
        public int VertexWritePtr { get; internal set; }
        public int FrontierWritePtr { get; internal set; }
        public int InteriorWatermark { get; internal set; }
        /// <summary>
        /// A boundary is reported as soon as one frontier edge is counted; FrontierWritePtr and
        /// FrontierCapacity play no part.
        /// </summary>
        public bool HasBoundary => FrontierEdgeCount > 0;
    }
}
