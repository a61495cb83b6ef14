namespace PainterlyExpansion.PainterlyTypes
{
    /// <summary>Three ints (a triangle's vertices or neighbours, a spatial-hash cell).</summary>
    public struct int3
    {
        public int x;
        public int y;
        public int z;

        public int3(int x, int y, int z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static int3 operator +(int3 a, int3 b) => new int3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    /// <summary>
    /// One half-edge as the kernels read it: the next and previous half-edge around its face,
    /// the vertex it starts at and the face it borders (-1 for none). Its twin sits at index ^ 1.
    /// </summary>
    public struct HalfEdgeGPU
    {
        public int NextHalfEdge;
        public int PrevHalfEdge;
        public int StartVertex;
        public int AdjacentFace;

        public HalfEdgeGPU(int nextHalfEdge, int prevHalfEdge, int startVertex, int adjacentFace)
        {
            NextHalfEdge = nextHalfEdge;
            PrevHalfEdge = prevHalfEdge;
            StartVertex = startVertex;
            AdjacentFace = adjacentFace;
        }
    }
}
