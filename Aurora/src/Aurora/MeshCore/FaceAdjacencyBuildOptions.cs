/*
 * Public, mutable settings with defaults: a validation switch, three capacity multipliers, and
 * flags for duplicating the input mesh and triangulating quads.
 */
namespace Aurora.MeshCore {
    public sealed class FaceAdjacencyBuildOptions {
        public bool UseTrustedBuilderValidation = false;
        public double FaceCapacityMultiplier = 5.0;
        public double VertexCapacityMultiplier = 5.0;
        public double FrontierCapacityMultiplier = 3.0;
        public bool DuplicateInputMesh = true;
        public bool TriangulateQuads = true;
    }
}
