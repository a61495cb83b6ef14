using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Rhino.Geometry;
using System.Collections.Immutable;
using Rhino;
using Grasshopper;

namespace Aurora.Utilities
{
    public class Display
    {

        /// <summary>
        /// Optimized sharp edge calculation using PainterlyExpansion.Vector3 for maximum performance
        /// </summary>
        public static Line[] CalculateSharpEdges(
            PainterlyExpansion.PainterlyTypes.Vector3[] verts,
            PainterlyExpansion.PainterlyTypes.Vector3[] faceNormals,
            int[,] topoFaces,
            int[,] topoVerts,
            double tolRad)
        {
            if (verts == null)
                throw new System.ArgumentNullException(nameof(verts));
            if (faceNormals == null)
                throw new System.ArgumentNullException(nameof(faceNormals));
            if (topoFaces == null)
                throw new System.ArgumentNullException(nameof(topoFaces));
            if (topoVerts == null)
                throw new System.ArgumentNullException(nameof(topoVerts));

            int edgeCount = System.Math.Min(topoFaces.GetLength(0), topoVerts.GetLength(0));
            var result = new Line[edgeCount];
            double cosTolerance = System.Math.Cos(tolRad);

            System.Threading.Tasks.Parallel.For(0, edgeCount, ei => {
                var f0 = topoFaces[ei, 0];
                var f1 = topoFaces[ei, 1];
                var v0 = topoVerts[ei, 0];
                var v1 = topoVerts[ei, 1];

                // Add bounds checking for safety
                if (f0 < 0 || f1 < 0 || v0 < 0 || v1 < 0)
                    return;
                if (f0 >= faceNormals.Length || f1 >= faceNormals.Length)
                    return;
                if (v0 >= verts.Length || v1 >= verts.Length)
                    return;

                if (ExceedsSharpAngleTolerance(faceNormals[f0], faceNormals[f1], tolRad, cosTolerance))
                {
                    var start = verts[v0];
                    var end = verts[v1];
                    var p0 = new Rhino.Geometry.Point3d(start.X, start.Y, start.Z);
                    var p1 = new Rhino.Geometry.Point3d(end.X, end.Y, end.Z);
                    result[ei] = new Rhino.Geometry.Line(p0, p1);
                }
            });

            return result;
        }


        /// <summary>
        /// Optimized sharp edge calculation using Rhino types directly for maximum performance
        /// </summary>
        public static Line[] CalculateSharpEdges(
            Rhino.Geometry.Collections.MeshVertexList verts,
            PainterlyExpansion.PainterlyTypes.Vector3[] faceNormals,
            int[,] topoFaces,
            int[,] topoVerts,
            double tolRad)
        {
            if (verts == null)
                throw new System.ArgumentNullException(nameof(verts));
            if (faceNormals == null)
                throw new System.ArgumentNullException(nameof(faceNormals));
            if (topoFaces == null)
                throw new System.ArgumentNullException(nameof(topoFaces));
            if (topoVerts == null)
                throw new System.ArgumentNullException(nameof(topoVerts));

            int edgeCount = System.Math.Min(topoFaces.GetLength(0), topoVerts.GetLength(0));
            var result = new Line[edgeCount];
            double cosTolerance = System.Math.Cos(tolRad);

            System.Threading.Tasks.Parallel.For(0, edgeCount, ei => {
                var f0 = topoFaces[ei, 0];
                var f1 = topoFaces[ei, 1];
                var v0 = topoVerts[ei, 0];
                var v1 = topoVerts[ei, 1];

                // Add bounds checking for safety
                if (f0 < 0 || f1 < 0 || v0 < 0 || v1 < 0)
                    return;
                if (f0 >= faceNormals.Length || f1 >= faceNormals.Length)
                    return;
                if (v0 >= verts.Count || v1 >= verts.Count)
                    return;

                if (ExceedsSharpAngleTolerance(faceNormals[f0], faceNormals[f1], tolRad, cosTolerance))
                {
                    var start = verts[v0];
                    var end = verts[v1];
                    var p0 = new Rhino.Geometry.Point3d(start.X, start.Y, start.Z);
                    var p1 = new Rhino.Geometry.Point3d(end.X, end.Y, end.Z);
                    result[ei] = new Rhino.Geometry.Line(p0, p1);
                }
            });

            return result;
        }

        /// <summary>
        /// Optimized sharp edge calculation using Rhino types directly for maximum performance
        /// </summary>
        public static Line[] CalculateSharpEdges(
            Rhino.Geometry.Mesh mesh,
            int[,] topoFaces,
            int[,] topoVerts,
            double tolRad)
        {
            if (mesh == null)
                throw new System.ArgumentNullException(nameof(mesh));
            if (topoFaces == null)
                throw new System.ArgumentNullException(nameof(topoFaces));
            if (topoVerts == null)
                throw new System.ArgumentNullException(nameof(topoVerts));

            var topo = mesh.TopologyEdges;
            var faceNorms = mesh.FaceNormals;
            var verts = mesh.Vertices;

            // Ensure face normals are computed
            if (faceNorms == null || faceNorms.Count != mesh.Faces.Count)
            {
                mesh.FaceNormals.ComputeFaceNormals();
            }

            var sharpLines = new Rhino.Geometry.Line[topo.Count];
            int edgeCount = System.Math.Min(topo.Count, System.Math.Min(topoFaces.GetLength(0), topoVerts.GetLength(0)));
            double cosTolerance = System.Math.Cos(tolRad);

            System.Threading.Tasks.Parallel.For(0, edgeCount, ei => {
                var f0 = topoFaces[ei, 0];
                var f1 = topoFaces[ei, 1];
                var v0 = topoVerts[ei, 0];
                var v1 = topoVerts[ei, 1];

                // Add bounds checking for safety
                if (f0 < 0 || f1 < 0 || v0 < 0 || v1 < 0)
                    return;
                if (f0 >= faceNorms.Count || f1 >= faceNorms.Count)
                    return;
                if (v0 >= verts.Count || v1 >= verts.Count)
                    return;

                if (ExceedsSharpAngleTolerance(faceNorms[f0], faceNorms[f1], tolRad, cosTolerance))
                {
                    sharpLines[ei] = new Rhino.Geometry.Line(verts[v0], verts[v1]);
                }
            });

            return sharpLines;
        }

        /// <summary>
        /// Optimized in-place update of sharp edges for active edges only.
        /// This avoids reallocating the entire sharpLines array and only updates
        /// edges that are currently being modified by brush tools.
        /// </summary>
        /// <param name="mesh">The mesh</param>
        /// <param name="lines">Existing array to update in-place (will be modified)</param>
        /// <param name="topoFaces">Topology face indices</param>
        /// <param name="topoVerts">Topology vertex indices</param>
        /// <param name="activeEdges">Edge indices that need recalculation</param>
        /// <param name="tolRad">Angle tolerance in radians</param>
        /// <returns>Updated lines array (same reference as input)</returns>
        public static Line[] CalculateSharpEdges(
            Rhino.Geometry.Mesh mesh,
            Line[] lines,
            int[,] topoFaces,
            int[,] topoVerts,
            List<int> activeEdges,
            double tolRad)
        {
            if (mesh == null)
                throw new System.ArgumentNullException(nameof(mesh));
            if (lines == null)
                throw new System.ArgumentNullException(nameof(lines));
            if (topoFaces == null)
                throw new System.ArgumentNullException(nameof(topoFaces));
            if (topoVerts == null)
                throw new System.ArgumentNullException(nameof(topoVerts));
            if (activeEdges == null)
                throw new System.ArgumentNullException(nameof(activeEdges));

            var faceNorms = mesh.FaceNormals;
            var verts = mesh.Vertices;

            // Ensure face normals are computed from CURRENT mesh state
            if (faceNorms == null || faceNorms.Count != mesh.Faces.Count)
            {
                mesh.FaceNormals.ComputeFaceNormals();
            }

            int edgeRows = System.Math.Min(lines.Length, System.Math.Min(topoFaces.GetLength(0), topoVerts.GetLength(0)));
            double cosTolerance = System.Math.Cos(tolRad);

            // ONLY process active edges - don't touch other edges.
            System.Threading.Tasks.Parallel.For(0, activeEdges.Count, i => {
                int edgeIdx = activeEdges[i];
                if (edgeIdx < 0 || edgeIdx >= edgeRows)
                    return;

                var f0 = topoFaces[edgeIdx, 0];
                var f1 = topoFaces[edgeIdx, 1];
                var v0 = topoVerts[edgeIdx, 0];
                var v1 = topoVerts[edgeIdx, 1];

                // Bounds checking
                if (f0 < 0 || f1 < 0 || v0 < 0 || v1 < 0)
                    return;
                if (f0 >= faceNorms.Count || f1 >= faceNorms.Count)
                    return;
                if (v0 >= verts.Count || v1 >= verts.Count)
                    return;

                if (ExceedsSharpAngleTolerance(faceNorms[f0], faceNorms[f1], tolRad, cosTolerance))
                {
                    lines[edgeIdx] = new Rhino.Geometry.Line(verts[v0], verts[v1]);
                }
                else
                {
                    // Clear the line if it's no longer sharp
                    lines[edgeIdx] = new Rhino.Geometry.Line();
                }
            });

            // Return reference to existing array
            return lines;
        }

        /// <summary>
        /// Angle test: sharp iff the angle between the two face normals reaches
        /// <paramref name="toleranceRadians"/>. Returns false on near-zero-length (degenerate)
        /// normals so flat/zero geometry never produces a sharp edge.
        /// </summary>
        private static bool ExceedsSharpAngleTolerance(PainterlyExpansion.PainterlyTypes.Vector3 a, PainterlyExpansion.PainterlyTypes.Vector3 b, double toleranceRadians, double cosTolerance)
            => ExceedsSharpAngleTolerance(a.X, a.Y, a.Z, b.X, b.Y, b.Z, toleranceRadians, cosTolerance);

        private static bool ExceedsSharpAngleTolerance(Rhino.Geometry.Vector3f a, Rhino.Geometry.Vector3f b, double toleranceRadians, double cosTolerance)
            => ExceedsSharpAngleTolerance(a.X, a.Y, a.Z, b.X, b.Y, b.Z, toleranceRadians, cosTolerance);

        private static bool ExceedsSharpAngleTolerance(double ax, double ay, double az, double bx, double by, double bz, double toleranceRadians, double cosTolerance)
        {
            // A non-positive tolerance means "every edge is sharp" — decide that before any
            // normal math so garbage/zero normals can't silently collapse to shared=true.
            if (toleranceRadians <= 0d)
                return true;

            var la = ax * ax + ay * ay + az * az;
            var lb = bx * bx + by * by + bz * bz;
            if (la <= 1e-24 || lb <= 1e-24)
                return false; // missing/degenerate normal == flat, not sharp

            double cos = (ax * bx + ay * by + az * bz) / System.Math.Sqrt(la * lb);
            if (cos > 1d) cos = 1d; else if (cos < -1d) cos = -1d;

            // cosTolerance == Cos(toleranceRadians).
            // Sharp iff angle >= tol  <=>  cos <= cosTolerance.
            return cos <= cosTolerance;
        }
    }
}
