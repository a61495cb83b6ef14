using ILGPU;
using ILGPU.Runtime;
using ILGPU.Algorithms;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Diagnostics;

using NzVector3 = PainterlyExpansion.PainterlyTypes.Vector3;
namespace Aurora.PainterlyTypes.PainterlyMeshTypes.Topology
{
    public class PainterlyVertexList // this is being generated on the cpu host
    {
        public NzVector3[] hostVertices; // host
        public MemoryBuffer1D<NzVector3, Stride1D.Dense> deviceVertices; // vertices of the mesh - gpu - current vertices
        public PainterlyExpansion.PainterlyTypes.VertexTopology hostVertexTopology;
        public NzVector3[] hostOriginalVertices; // host
        public MemoryBuffer2D<int, Stride2D.DenseX> deviceConnectedVertices; // 2D array: each row contains indices of connected vertices for a vertex - current connections
        public MemoryBuffer1D<int, Stride1D.Dense> deviceConnectedVertexCounts; // flattened 1D array that keeps track of the number of connected vertices for each vertex
        public MemoryBuffer1D<NzVector3, Stride1D.Dense> deviceOriginalVertices; // -gpu
        public PainterlyExpansion.PainterlyTypes.VertexFaceTopology hostVertexFaceTopology;
        public MemoryBuffer2D<int, Stride2D.DenseX> deviceConnectedFaces; // 2D array: each row contains indices of connected faces for a vertex
        public MemoryBuffer1D<int, Stride1D.Dense> deviceConnectedFaceCounts; // flattened 1D array that keeps track of the number of connected faces for each vertex
        public int[] hostNakedVertices;
        public MemoryBuffer1D<int, Stride1D.Dense> deviceNakedVertices; // flattened 1D array that keeps track of naked vertices (0 = naked)
        public float[] hostBorderRange;
        public MemoryBuffer1D<float, Stride1D.Dense> deviceBorderRange; // flattened 1D array that keeps track of the distance to the border of the mesh

        public PainterlyVertexList(Mesh m, ILGPU.Runtime.Accelerator accelerator,int topoDepth = 16)
        {
            int n = m.Vertices.Count;

            // -- host arrays
            var vertices = new NzVector3[n];
            PainterlyExpansion.PainterlyTypes.Vector3[] originalVertices = new PainterlyExpansion.PainterlyTypes.Vector3[n];
            bool[] _NakedVertBool = m.GetNakedEdgePointStatus();
            int[] _NakedVertFlag = new int[n]; // 0 or 1 for naked vertices

            System.Threading.Tasks.Parallel.For(0, n, v =>
            {
                vertices[v] = new NzVector3( m.Vertices[v].X, m.Vertices[v].Y, m.Vertices[v].Z);
                originalVertices[v] = new NzVector3(m.Vertices[v].X, m.Vertices[v].Y, m.Vertices[v].Z);

                if (!_NakedVertBool[v]) {
                    _NakedVertFlag[v] = 1;
                }

            });

            // face adjacency
            BuildVertexFaceAdjacency(m, topoDepth, out hostVertexFaceTopology.FaceVertices, out hostVertexFaceTopology.FaceCount);

            // store host arrays
            
            this.hostVertices = vertices;
            this.hostOriginalVertices = originalVertices;
            this.hostVertexTopology = new PainterlyExpansion.PainterlyTypes.VertexTopology(m);
            
            this.hostNakedVertices = _NakedVertFlag;
            this.hostBorderRange = CalculateDistanceToBorder(vertices, this.hostVertexTopology.ConnectedVertices, this.hostVertexTopology.Count, _NakedVertFlag);
            
            // allocate device buffers
            this.deviceVertices = accelerator.Allocate1D(this.hostVertices);
            this.deviceOriginalVertices = accelerator.Allocate1D(this.hostOriginalVertices);
            this.deviceConnectedVertices = accelerator.Allocate2DDenseX(this.hostVertexTopology.ConnectedVertices);
            this.deviceConnectedVertexCounts = accelerator.Allocate1D(this.hostVertexTopology.Count);
            this.deviceConnectedFaces = accelerator.Allocate2DDenseX(this.hostVertexFaceTopology.FaceVertices);
            this.deviceConnectedFaceCounts = accelerator.Allocate1D(this.hostVertexFaceTopology.FaceCount);
            this.deviceNakedVertices = accelerator.Allocate1D(this.hostNakedVertices);
            this.deviceBorderRange = accelerator.Allocate1D(this.hostBorderRange);
        }

        public PainterlyVertexList(
            PainterlyMeshTopologyBuilder.BuildData buildData,
            ILGPU.Runtime.Accelerator accelerator,
            int topoDepth = 16)
        {
            if (buildData == null)
                throw new ArgumentNullException(nameof(buildData));
            if (accelerator == null)
                throw new ArgumentNullException(nameof(accelerator));

            Stopwatch totalSw = Stopwatch.StartNew();
            Utilities.ResetDebugLog.Write("PainterlyVertexList", "Begin build from topology builder data");

            hostVertices = buildData.Vertices;
            hostOriginalVertices = buildData.OriginalVertices;
            hostNakedVertices = buildData.NakedVertexFlags;
            hostBorderRange = buildData.BorderRange;

            hostVertexTopology = new PainterlyExpansion.PainterlyTypes.VertexTopology
            {
                ConnectedVertices = buildData.ConnectedVertices,
                Count = buildData.ConnectedVertexCounts,
                prevVertexCount = buildData.Vertices.Length
            };

            hostVertexFaceTopology = new PainterlyExpansion.PainterlyTypes.VertexFaceTopology
            {
                FaceVertices = buildData.ConnectedFaces,
                FaceCount = buildData.ConnectedFaceCounts
            };

            Stopwatch sw = Stopwatch.StartNew();
            deviceVertices = accelerator.Allocate1D(hostVertices);
            sw.Stop();
            Utilities.ResetDebugLog.Write("PainterlyVertexList", $"Allocate deviceVertices: {sw.ElapsedMilliseconds}ms");

            sw.Restart();
            deviceOriginalVertices = accelerator.Allocate1D(hostOriginalVertices);
            sw.Stop();
            Utilities.ResetDebugLog.Write("PainterlyVertexList", $"Allocate deviceOriginalVertices: {sw.ElapsedMilliseconds}ms");

            sw.Restart();
            deviceConnectedVertices = accelerator.Allocate2DDenseX(hostVertexTopology.ConnectedVertices);
            sw.Stop();
            Utilities.ResetDebugLog.Write("PainterlyVertexList", $"Allocate deviceConnectedVertices: {sw.ElapsedMilliseconds}ms");

            sw.Restart();
            deviceConnectedVertexCounts = accelerator.Allocate1D(hostVertexTopology.Count);
            sw.Stop();
            Utilities.ResetDebugLog.Write("PainterlyVertexList", $"Allocate deviceConnectedVertexCounts: {sw.ElapsedMilliseconds}ms");

            sw.Restart();
            deviceConnectedFaces = accelerator.Allocate2DDenseX(hostVertexFaceTopology.FaceVertices);
            sw.Stop();
            Utilities.ResetDebugLog.Write("PainterlyVertexList", $"Allocate deviceConnectedFaces: {sw.ElapsedMilliseconds}ms");

            sw.Restart();
            deviceConnectedFaceCounts = accelerator.Allocate1D(hostVertexFaceTopology.FaceCount);
            sw.Stop();
            Utilities.ResetDebugLog.Write("PainterlyVertexList", $"Allocate deviceConnectedFaceCounts: {sw.ElapsedMilliseconds}ms");

            sw.Restart();
            deviceNakedVertices = accelerator.Allocate1D(hostNakedVertices);
            sw.Stop();
            Utilities.ResetDebugLog.Write("PainterlyVertexList", $"Allocate deviceNakedVertices: {sw.ElapsedMilliseconds}ms");

            sw.Restart();
            deviceBorderRange = accelerator.Allocate1D(hostBorderRange);
            sw.Stop();
            Utilities.ResetDebugLog.Write("PainterlyVertexList", $"Allocate deviceBorderRange: {sw.ElapsedMilliseconds}ms");

            totalSw.Stop();
            Utilities.ResetDebugLog.WriteTopologySummary(
                "PainterlyVertexList",
                "Host topology",
                buildData.Vertices?.Length ?? 0,
                buildData.Faces?.GetLength(0) ?? 0,
                buildData.HalfEdges?.Length ?? 0,
                topoDepth,
                buildData.ConnectedVertices,
                buildData.ConnectedVertexCounts,
                buildData.NakedVertexFlags,
                buildData.BorderRange);
            Utilities.ResetDebugLog.Write(
                "PainterlyVertexList",
                $"Build complete in {totalSw.ElapsedMilliseconds}ms");
        }


        // when we don't have a mesh
        public PainterlyVertexList(NzVector3[] vertices,ILGPU.Runtime.Accelerator accelerator){
            this.hostVertices = vertices;
            this.deviceVertices = accelerator.Allocate1D(vertices);
            this.hostOriginalVertices = vertices; // assuming original vertices are the same
            this.deviceOriginalVertices = accelerator.Allocate1D(this.hostOriginalVertices);
        }

        /// <summary>
        /// Updates the border range data for vertices in a mesh and allocates a 1D memory buffer on the specified
        /// accelerator for device-side access.
        /// </summary>
        /// <remarks>This method recalculates the distance of each vertex to the mesh border and stores
        /// the result in both host and device memory. It should be called whenever the mesh geometry or topology
        /// changes and border range information is required for further computation on the device. The method disposes
        /// any previously allocated device memory before allocating new buffers.</remarks>
        /// <param name="m">The mesh whose border range data is to be updated. The mesh parameter is required for computing vertex topology
        /// and distance to border.</param>
        /// <param name="accelerator">The accelerator instance on which to allocate the device memory for the border range buffer. Must not be
        /// null.</param>
        public void UpdateBorderRange(Mesh m,ILGPU.Runtime.Accelerator accelerator)
        {            
            var newBorderRange =
                this.hostVertices != null &&
                this.hostVertexTopology.ConnectedVertices != null &&
                this.hostVertexTopology.Count != null &&
                this.hostNakedVertices != null &&
                this.hostVertices.Length == this.hostNakedVertices.Length
                    ? CalculateDistanceToBorder(
                        this.hostVertices,
                        this.hostVertexTopology.ConnectedVertices,
                        this.hostVertexTopology.Count,
                        this.hostNakedVertices)
                    : CalculateDistanceToBorder(m);

            this.hostBorderRange = newBorderRange;
            this.deviceBorderRange?.Dispose();
            this.deviceBorderRange = accelerator.Allocate1D(newBorderRange);
        }

        /// <summary>
        /// Computes and allocates border range data for each vertex in the provided mesh using the specified
        /// accelerator.
        /// </summary>
        /// <remarks>This method is typically used to prepare vertex border range information for
        /// GPU-accelerated operations. If the object does not have available vertex topology or vertex data, it falls
        /// back to computing the distances from the mesh geometry. Any previously allocated device memory for
        /// border range is disposed before allocating new resources.</remarks>
        /// <param name="m">The mesh for which border range data is to be calculated. Must not be null.</param>
        /// <param name="accelerator">The accelerator used to allocate device memory for the result.</param>
        public void BuildBorderRange(Mesh m, ILGPU.Runtime.Accelerator accelerator)
        {
            this.hostBorderRange =
                this.hostVertices != null &&
                this.hostVertexTopology.ConnectedVertices != null &&
                this.hostVertexTopology.Count != null &&
                this.hostNakedVertices != null &&
                this.hostVertices.Length == this.hostNakedVertices.Length
                    ? CalculateDistanceToBorder(
                        this.hostVertices,
                        this.hostVertexTopology.ConnectedVertices,
                        this.hostVertexTopology.Count,
                        this.hostNakedVertices)
                    : CalculateDistanceToBorder(m);

            this.deviceBorderRange?.Dispose();
            this.deviceBorderRange = accelerator.Allocate1D(this.hostBorderRange);
        }

        /// <summary>
        /// Updates the device border range buffer with new values from the specified list.
        /// </summary>
        /// <remarks>This method disposes any previously allocated device border range buffer and
        /// allocates a new one using the provided accelerator. Use this method to synchronize border range values
        /// between host and device after modifying the list on the host.</remarks>
        /// <param name="borderRange">A list of floating-point values representing the border range to be uploaded to the device. Cannot be null
        /// or empty.</param>
        /// <param name="accelerator">The accelerator instance used to allocate device memory for the border range buffer. Cannot be null.</param>
        public void UpdateBorderRange(List<float> borderRange, ILGPU.Runtime.Accelerator accelerator)
        {
            float[] _borderRange = new float[borderRange.Count];
            
            System.Threading.Tasks.Parallel.For(0, borderRange.Count, i => {
                _borderRange[i] = (float)borderRange[i];
            });

            this.hostBorderRange = _borderRange;
            
             this.deviceBorderRange?.Dispose();
             this.deviceBorderRange = accelerator.Allocate1D(_borderRange);
        }

        /// <summary>
        /// Replaces the device border range buffer with the specified border range data.
        /// </summary>
        /// <remarks>This method disposes any previously allocated device border range buffer and
        /// allocates a new one containing the provided border range values. Call this method to update border range
        /// information before rendering or simulation steps that depend on it.</remarks>
        /// <param name="borderRange">An array of floating-point values representing the border range to be loaded onto the device. Must not be
        /// null.</param>
        /// <param name="accelerator">The accelerator instance used to allocate device memory for the border range buffer. Must not be null.</param>
        public void UpdateBorderRange(float[] borderRange, ILGPU.Runtime.Accelerator accelerator)
        {
             this.deviceBorderRange?.Dispose();
             this.deviceBorderRange = accelerator.Allocate1D(borderRange);
             this.hostBorderRange = borderRange;
        }

     

        /// <summary>
        /// Updates the collection of naked vertices based on the open edge points of the specified mesh and allocates a
        /// corresponding 1D memory buffer on the device.
        /// </summary>
        /// <remarks>This method recalculates the naked vertex flags using the mesh's open edge
        /// information and transfers the result to device memory for use in further GPU computations. Any previously
        /// allocated device memory for naked vertices is disposed before allocating new memory.</remarks>
        /// <param name="m">The mesh whose open edge points are used to determine naked vertices. Must not be null.</param>
        /// <param name="accelerator">The accelerator instance used to allocate device memory for the naked vertex buffer.</param>
        public void UpdateNakedVertices(Mesh m, ILGPU.Runtime.Accelerator accelerator)
        {
            hostNakedVertices = new int[m.Vertices.Count];
            bool [] open = m.GetNakedEdgePointStatus();
            Parallel.For(0, m.Vertices.Count, i =>
            {
                if (open[i])
                    hostNakedVertices[i] = 0;
                else{
                    hostNakedVertices[i] = 1;
                }
            });
            this.deviceNakedVertices?.Dispose();
            this.deviceNakedVertices = accelerator.Allocate1D(this.hostNakedVertices);
        }

        public void UpdateVertexTopology(PainterlyExpansion.PainterlyTypes.VertexTopology vertexTopology, ILGPU.Runtime.Accelerator accelerator)
        {
            hostVertexTopology = vertexTopology;
            deviceConnectedVertices?.Dispose();
            deviceConnectedVertexCounts?.Dispose();
            deviceConnectedVertices = accelerator.Allocate2DDenseX(vertexTopology.ConnectedVertices);
            deviceConnectedVertexCounts = accelerator.Allocate1D(vertexTopology.Count);
        }

        public void updateVertexData(NzVector3[] vertices, ILGPU.Runtime.Accelerator accelerator) {
            this.deviceVertices.Dispose();
             this.deviceVertices = accelerator.Allocate1D(vertices);
             this.hostVertices = vertices;
             this.deviceOriginalVertices.Dispose();
             this.hostOriginalVertices = vertices; // assuming original vertices are the same
             this.deviceOriginalVertices = accelerator.Allocate1D(this.hostOriginalVertices);
        }

        public void UpdateVertexTopologyData(PainterlyExpansion.PainterlyTypes.VertexTopology vertexTopology, ILGPU.Runtime.Accelerator accelerator)
        {
            this.hostVertexTopology = vertexTopology;
            this.deviceConnectedVertices?.Dispose();
            this.deviceConnectedVertexCounts?.Dispose();
            this.deviceConnectedVertices = accelerator.Allocate2DDenseX(vertexTopology.ConnectedVertices);
            this.deviceConnectedVertexCounts = accelerator.Allocate1D(vertexTopology.Count);
        }

        // dispose to avoid memory leak
        public void Dispose()
        {
            this.deviceVertices?.Dispose();
            this.deviceOriginalVertices?.Dispose();
            this.deviceConnectedVertices?.Dispose();
            this.deviceConnectedVertexCounts?.Dispose();
            this.deviceConnectedFaces?.Dispose();
            this.deviceConnectedFaceCounts?.Dispose();
            this.deviceNakedVertices?.Dispose();
            this.deviceBorderRange?.Dispose();
        }

        /// <summary>
        /// Calculates the distance along mesh edges from each vertex in the mesh to the nearest naked edge or border.
        /// </summary>
        /// <remarks>This method is useful for identifying how close mesh vertices are to open borders
        /// or naked edges, which can be important for mesh processing tasks such as smoothing or repair. The returned
        /// array provides distance values for all vertices, allowing for further analysis or filtering based on
        /// distance thresholds.</remarks>
        /// <param name="m">The mesh for which to calculate distances from vertices to the border. Cannot be null.</param>
        /// <param name="initialRadius">Not used.</param>
        /// <returns>An array of floating-point values where each element represents the distance from the corresponding
        /// vertex in the input mesh to the nearest border or open edge.</returns>
        public static float[] CalculateDistanceToBorder(Mesh m, double initialRadius = -1.0)
        {
            int n = m.Vertices.Count;
            var verts = new NzVector3[n];
            var naked = m.GetNakedEdgePointStatus();
            var nakedFlags = new int[n];
            Parallel.For(0, n, i =>
            {
                verts[i] = new NzVector3(m.Vertices[i].X, m.Vertices[i].Y, m.Vertices[i].Z);
                bool isNaked = naked != null && i < naked.Length && naked[i];
                nakedFlags[i] = isNaked ? 0 : 1;
            });

            var topo = new PainterlyExpansion.PainterlyTypes.VertexTopology(m);
            var cv = topo.ConnectedVertices;
            var cvc = topo.Count;

            return CalculateDistanceToBorder(verts, cv, cvc, nakedFlags);
        }

        /// <summary>
        /// Computes the shortest distance along mesh edges from each vertex to the nearest naked (border) vertex on the mesh.
        /// </summary>
        /// <remarks>This method is useful for analyzing mesh connectivity and identifying vertices that
        /// are geometrically close to open boundaries. The computation assumes that distances are measured in the same
        /// units as the mesh coordinates. All arrays must be properly aligned and sized; otherwise, an exception is thrown.</remarks>
        /// <param name="vertices">An array of 3D vertices representing the mesh geometry. Each element corresponds to a vertex position in
        /// 3D space.</param>
        /// <param name="connectedVertices">A two-dimensional array where each row contains the indices of vertices connected to the
        /// corresponding vertex in <paramref name="vertices"/>. The number of rows must match the length of
        /// <paramref name="vertices"/>.</param>
        /// <param name="connectedVertexCounts">An array specifying the number of valid connected vertices for each vertex. The length must match the
        /// number of rows in <paramref name="connectedVertices"/>.</param>
        /// <param name="nakedVertexFlags">An array of flags per vertex. A value of 0 marks a naked (border) vertex; any other value marks
        /// an interior vertex.</param>
        /// <param name="progress">An optional callback that receives the progress fraction and a status message.</param>
        /// <returns>An array of floating-point values representing the minimum distance from each vertex to a naked vertex. If a
        /// vertex is already naked or is not connected to any naked vertex, its distance will be zero.</returns>
        public static float[] CalculateDistanceToBorder(
            NzVector3[] vertices,
            int[,] connectedVertices,
            int[] connectedVertexCounts,
            int[] nakedVertexFlags,
            Action<float, string> progress = null)
        {
            if (vertices == null)
                throw new ArgumentNullException(nameof(vertices));

            if (connectedVertices == null)
                throw new ArgumentNullException(nameof(connectedVertices));

            if (connectedVertexCounts == null)
                throw new ArgumentNullException(nameof(connectedVertexCounts));

            if (nakedVertexFlags == null)
                throw new ArgumentNullException(nameof(nakedVertexFlags));

            int n = vertices.Length;
            if (connectedVertices.GetLength(0) != n)
                throw new ArgumentException("connectedVertices row count must match vertex count.", nameof(connectedVertices));

            if (connectedVertexCounts.Length != n)
                throw new ArgumentException("connectedVertexCounts length must match vertex count.", nameof(connectedVertexCounts));

            if (nakedVertexFlags.Length != n)
                throw new ArgumentException("nakedVertexFlags length must match vertex count.", nameof(nakedVertexFlags));

            var distance = new float[n];
            const float inf = float.MaxValue;
            Parallel.For(0, n, i => distance[i] = inf);

            int topoDepth = connectedVertices.GetLength(1);
            MinFloatHeap heap = new MinFloatHeap(n);
            bool hasSeed = false;

            // Multi-source Dijkstra: all naked vertices start at distance 0.
            for (int i = 0; i < n; i++)
            {
                if (nakedVertexFlags[i] == 0)
                {
                    distance[i] = 0f;
                    heap.PushOrDecrease(i, 0f);
                    hasSeed = true;
                }
            }

            if (!hasSeed)
            {
                Array.Clear(distance, 0, distance.Length);
                return distance;
            }

            int processed = 0;
            int progressStep = Math.Max(1, n / 32);

            while (heap.Count > 0)
            {
                processed++;
                if (progress != null && (processed % progressStep == 0 || heap.Count == 0))
                {
                    float p = n <= 0 ? 1f : Math.Min(1f, (float)processed / (float)Math.Max(1, n));
                    progress(p, "Solving border distance field");
                }

                int current = heap.PopMin(out float currentDistance);
                var currentPos = vertices[current];
                int available = connectedVertexCounts[current];
                if (available > topoDepth)
                    available = topoDepth;

                for (int t = 0; t < available; t++)
                {
                    int neighbor = connectedVertices[current, t];
                    if (neighbor < 0 || neighbor >= n || neighbor == current)
                        continue;

                    float edgeLength = Distance(currentPos, vertices[neighbor]);
                    float candidate = currentDistance + edgeLength;
                    if (candidate < distance[neighbor])
                    {
                        distance[neighbor] = candidate;
                        heap.PushOrDecrease(neighbor, candidate);
                    }
                }
            }

            // Disconnected vertices that are not reachable from any naked vertex.
            for (int i = 0; i < n; i++)
            {
                if (float.IsPositiveInfinity(distance[i]) || distance[i] == inf)
                    distance[i] = 0f;
            }

            return distance;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static float Distance(NzVector3 a, NzVector3 b)
        {
            float dx = a.X - b.X;
            float dy = a.Y - b.Y;
            float dz = a.Z - b.Z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>
        /// Builds vertex-to-face adjacency data for a mesh.
        /// </summary>
        /// <remarks>The returned arrays use fixed-size storage per vertex. Entries beyond the valid
        /// count in <paramref name="vFaceCounts"/> are initialized to -1. This method does not modify the
        /// input mesh.</remarks>
        /// <param name="mesh">The mesh for which to build adjacency information.</param>
        /// <param name="topoDepth">The number of faces to track for each vertex.</param>
        /// <param name="vFaces">When this method returns, contains a two-dimensional array where each row represents a vertex and each
        /// column contains the index of a face connected to that vertex. Entries exceeding the actual number of
        /// connected faces are set to -1.</param>
        /// <param name="vFaceCounts">When this method returns, contains an array where each element specifies the number of faces connected to the
        /// corresponding vertex.</param>
        public static void BuildVertexFaceAdjacency(Mesh mesh, int topoDepth, out int[,] vFaces, out int[] vFaceCounts)
        {
            if (mesh == null)
                throw new ArgumentNullException(nameof(mesh));

            if (topoDepth <= 0)
                throw new ArgumentOutOfRangeException(nameof(topoDepth));

            int vertexCount = mesh.Vertices.Count;
            int faceCount = mesh.Faces.Count;

            vFaces = new int[vertexCount, topoDepth];
            vFaceCounts = new int[vertexCount];

            for (int v = 0; v < vertexCount; v++)
            {
                for (int i = 0; i < topoDepth; i++)
                    vFaces[v, i] = -1;
            }

            for (int faceIndex = 0; faceIndex < faceCount; faceIndex++)
            {
                MeshFace face = mesh.Faces[faceIndex];

                AddFaceToVertex(face.A, faceIndex, topoDepth, vFaces, vFaceCounts);
                AddFaceToVertex(face.B, faceIndex, topoDepth, vFaces, vFaceCounts);
                AddFaceToVertex(face.C, faceIndex, topoDepth, vFaces, vFaceCounts);

                if (face.IsQuad)
                    AddFaceToVertex(face.D, faceIndex, topoDepth, vFaces, vFaceCounts);
            }
        }

        private static void AddFaceToVertex(
            int v,
            int faceIndex,
            int topoDepth,
            int[,] vFaces,
            int[] vFaceCounts)
        {
            int count = vFaceCounts[v];

            if (count < topoDepth)
            {
                vFaces[v, count] = faceIndex;
                vFaceCounts[v] = count + 1;
            }
        }

        private sealed class MinFloatHeap
        {
            private readonly int[] _items;
            private readonly float[] _priorities;
            private readonly int[] _positions;
            public int Count { get; private set; }

            public MinFloatHeap(int capacity)
            {
                _items = new int[Math.Max(4, capacity)];
                _priorities = new float[_items.Length];
                _positions = new int[Math.Max(1, capacity)];
                for (int i = 0; i < _positions.Length; i++)
                    _positions[i] = -1;
            }

            public void PushOrDecrease(int item, float priority)
            {
                int existing = _positions[item];
                if (existing >= 0)
                {
                    if (priority >= _priorities[existing])
                        return;
                    _priorities[existing] = priority;
                    SiftUp(existing);
                    return;
                }

                int index = Count++;
                _items[index] = item;
                _priorities[index] = priority;
                _positions[item] = index;
                SiftUp(index);
            }

            public int PopMin(out float priority)
            {
                int itemOut = _items[0];
                priority = _priorities[0];

                int last = --Count;
                _positions[itemOut] = -1;

                if (last > 0)
                {
                    int item = _items[last];
                    float itemPriority = _priorities[last];
                    _items[0] = item;
                    _priorities[0] = itemPriority;
                    _positions[item] = 0;
                    SiftDown(0);
                }

                return itemOut;
            }

            private void SiftUp(int index)
            {
                while (index > 0)
                {
                    int parent = (index - 1) >> 1;
                    if (_priorities[parent] <= _priorities[index])
                        break;
                    Swap(parent, index);
                    index = parent;
                }
            }

            private void SiftDown(int index)
            {
                while (true)
                {
                    int left = (index << 1) + 1;
                    if (left >= Count)
                        break;
                    int right = left + 1;
                    int smallest = left;
                    if (right < Count && _priorities[right] < _priorities[left])
                        smallest = right;
                    if (_priorities[index] <= _priorities[smallest])
                        break;
                    Swap(index, smallest);
                    index = smallest;
                }
            }

            private void Swap(int a, int b)
            {
                int itemA = _items[a];
                _items[a] = _items[b];
                _items[b] = itemA;

                float prioA = _priorities[a];
                _priorities[a] = _priorities[b];
                _priorities[b] = prioA;

                _positions[_items[a]] = a;
                _positions[_items[b]] = b;
            }
        }

    }
}
