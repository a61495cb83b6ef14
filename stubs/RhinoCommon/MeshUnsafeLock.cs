// Stands in for RhinoCommon's Mesh.GetUnsafeLock / MeshUnsafeLock (direct access to a mesh's vertex arrays),
// which Rhino3dm does not serve. Here the lock hands out pinned copies and writes them back on release.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rhino.Geometry
{
    public static class MeshUnsafeLockExtensions
    {
        public static MeshUnsafeLock GetUnsafeLock(this Mesh mesh, bool dirtyAll) => new MeshUnsafeLock(mesh, dirtyAll);
    }

    public sealed class MeshUnsafeLock : IDisposable
    {
        private readonly Mesh _mesh;
        private readonly List<(GCHandle handle, Action writeBack)> _pins = new List<(GCHandle, Action)>();

        internal MeshUnsafeLock(Mesh mesh, bool dirtyAll) { _mesh = mesh; }

        /// <summary>
        /// Each call copies the array anew. In RhinoCommon the pointer addresses the mesh's own
        /// array, but two pointers here share no writes. Dispose writes the copies back in the
        /// order they were taken, so the later one wins.
        /// </summary>
        public unsafe Point3f* VertexPoint3fArray(out int length)
        {
            var pts = new Point3f[_mesh.Vertices.Count];
            for (int i = 0; i < pts.Length; i++) pts[i] = _mesh.Vertices[i];
            length = pts.Length;
            return (Point3f*)Pin(pts, () => { for (int i = 0; i < pts.Length; i++) _mesh.Vertices.SetVertex(i, pts[i]); });
        }

        public unsafe Vector3f* NormalVector3fArray(out int length)
        {
            var n = new Vector3f[_mesh.Normals.Count];
            for (int i = 0; i < n.Length; i++) n[i] = _mesh.Normals[i];
            length = n.Length;
            return (Vector3f*)Pin(n, () => { for (int i = 0; i < n.Length; i++) _mesh.Normals.SetNormal(i, n[i]); });
        }

        public unsafe Vector3f* FaceNormalsArray(ref int length)
        {
            var n = new Vector3f[_mesh.FaceNormals.Count];
            for (int i = 0; i < n.Length; i++) n[i] = _mesh.FaceNormals[i];
            length = n.Length;
            return (Vector3f*)Pin(n, () => { for (int i = 0; i < n.Length; i++) _mesh.FaceNormals.SetFaceNormal(i, n[i]); });
        }

        private IntPtr Pin(object array, Action writeBack)
        {
            var h = GCHandle.Alloc(array, GCHandleType.Pinned);
            _pins.Add((h, writeBack));
            return h.AddrOfPinnedObject();
        }

        public void Dispose()
        {
            foreach (var (handle, writeBack) in _pins) { writeBack(); handle.Free(); }
            _pins.Clear();
        }
    }
}
