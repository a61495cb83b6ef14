using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ILGPU.Algorithms;
using Rhino.Geometry;

namespace PainterlyExpansion.PainterlyTypes
{
    // Uniform-grid spatial hash. Vertices are bucketed by the cell they fall in; the slots are sorted
    // by cell key so that all vertices of one key sit together, starting at StartIndices[key]
    // (int.MaxValue when the key holds no vertex). The static helpers are also called from kernels.
    public class SpatialHash
    {
        public int[] HashKey;       // cell key per slot, ascending
        public int[] Indices;       // vertex index per slot
        public int[] StartIndices;  // first slot of each key
        public float CellSize;
        public Vector3 MinBounds;
        public int3[] offsets3D;    // the 27 cell offsets of a 3x3x3 neighbourhood

        private Vector3[] positions;

        public static int3 CreateGridPosition(Vector3 p, Vector3 minBounds, float cellSize)
        {
            return new int3(
                (int)XMath.Floor((p.X - minBounds.X) / cellSize),
                (int)XMath.Floor((p.Y - minBounds.Y) / cellSize),
                (int)XMath.Floor((p.Z - minBounds.Z) / cellSize));
        }

        public static int CreateHash(int3 gridPosition)
        {
            return (gridPosition.x * 92837111) ^ (gridPosition.y * 689287499) ^ (gridPosition.z * 283923481);
        }

        public static int CreateHashKey(int hash, int count)
        {
            int key = hash % count;
            return key < 0 ? key + count : key;
        }

        public static int3[] CreateOffsets()
        {
            var offsets = new int3[27];
            int n = 0;
            for (int x = -1; x <= 1; x++)
                for (int y = -1; y <= 1; y++)
                    for (int z = -1; z <= 1; z++)
                        offsets[n++] = new int3(x, y, z);
            return offsets;
        }

        public void CreateSpatialHash(Mesh mesh, Vector3 minBounds, float cellSize, int count)
        {
            if (mesh == null) throw new ArgumentNullException(nameof(mesh));

            int n = Math.Min(count, mesh.Vertices.Count);
            MinBounds = minBounds;
            CellSize = cellSize;
            offsets3D = CreateOffsets();
            positions = new Vector3[n];
            HashKey = new int[n];
            Indices = new int[n];
            StartIndices = new int[Math.Max(1, n)];

            Parallel.For(0, n, i =>
            {
                Point3f v = mesh.Vertices[i];
                positions[i] = new Vector3(v.X, v.Y, v.Z);
                Indices[i] = i;
                HashKey[i] = CreateHashKey(CreateHash(CreateGridPosition(positions[i], minBounds, cellSize)), n);
            });

            Array.Sort(HashKey, Indices);
            for (int i = 0; i < StartIndices.Length; i++)
                StartIndices[i] = int.MaxValue;
            for (int i = 0; i < n; i++)
            {
                if (i == 0 || HashKey[i] != HashKey[i - 1])
                    StartIndices[HashKey[i]] = i;
            }
        }

        // Vertices of the hashed mesh that lie within radius of point.
        public static List<int> SearchHashGrid(SpatialHash hash, Vector3 point, Vector3 minBounds, float radius, int count, int3[] offsets)
        {
            var found = new List<int>();
            if (hash?.positions == null || hash.positions.Length == 0)
                return found;

            count = Math.Min(count, hash.HashKey.Length);
            int3 cell = CreateGridPosition(point, minBounds, hash.CellSize);
            var seen = new HashSet<int>();
            foreach (int3 offset in offsets ?? CreateOffsets())
            {
                int key = CreateHashKey(CreateHash(new int3(cell.x + offset.x, cell.y + offset.y, cell.z + offset.z)), count);
                if (!seen.Add(key))
                    continue;
                for (int k = hash.StartIndices[key]; k < count && hash.HashKey[k] == key; k++)
                {
                    int vi = hash.Indices[k];
                    if (Vector3.Distance(hash.positions[vi], point) <= radius)
                        found.Add(vi);
                }
            }
            return found;
        }
    }
}
