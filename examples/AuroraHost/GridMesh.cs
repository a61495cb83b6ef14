using Rhino.Geometry;

static class GridMesh
{
    // A flat n x n grid of triangles, size wide, centred on the origin.
    public static Mesh Create(double size, int n)
    {
        var m = new Mesh();
        for (int j = 0; j <= n; j++)
            for (int i = 0; i <= n; i++)
                m.Vertices.Add(size * i / n - size / 2, size * j / n - size / 2, 0);
        for (int j = 0; j < n; j++)
            for (int i = 0; i < n; i++)
            {
                int a = j * (n + 1) + i, b = a + 1, c = a + n + 2, d = a + n + 1;
                m.Faces.AddFace(a, b, c);
                m.Faces.AddFace(a, c, d);
            }
        m.Normals.ComputeNormals();
        return m;
    }
}
