using System;

namespace Aurora.MeshCore
{
    /// <summary>Bits of GPUFace.Flags / FaceAdjacencyRuntime.FaceFlags (the builder sets 16 and 32, a tombstone is 4).</summary>
    [Flags]
    public enum FaceAdjacencyFaceFlags : ushort
    {
        None = 0,
        Interior = 1,
        Frontier = 2,
        Dead = 4,
        NonManifold = 16,
        BoundaryTouching = 32
    }

    /// <summary>Bits of GPUVertex.Flags / FaceAdjacencyRuntime.VertexFlags (the builder marks boundary vertices with 8).</summary>
    [Flags]
    public enum FaceAdjacencyVertexFlags : ushort
    {
        None = 0,
        BoundaryTouching = 8,
        FrontierActive = 16
    }
}
