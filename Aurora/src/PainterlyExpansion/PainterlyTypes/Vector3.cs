/*
 * A plain value type of three floats that the host and the kernels share. Rhino points and vectors
 * convert in through the constructors and back out through ToPoint3d and ToPoint3f. The operators
 * and the static helpers build every result as a new value, so no instance is ever changed in
 * place.
 */
using System;
using ILGPU.Algorithms;
using Rhino.Geometry;

namespace PainterlyExpansion.PainterlyTypes
{
    /// <summary>
    /// Unmanaged float3 used on host and in ILGPU kernels (positions, normals, forces).
    /// </summary>
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// The double coordinates are narrowed to float, so large coordinates lose precision.
        /// </summary>
        public Vector3(Point3d p) : this((float)p.X, (float)p.Y, (float)p.Z) { }
        public Vector3(Point3f p) : this(p.X, p.Y, p.Z) { }
        public Vector3(Vector3d v) : this((float)v.X, (float)v.Y, (float)v.Z) { }

        /// <summary>
        /// XMath is used so that the same property also works inside a kernel.
        /// </summary>
        public float Length => XMath.Sqrt(X * X + Y * Y + Z * Z);

        public static float Dot(Vector3 a, Vector3 b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;

        public static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        public static float Magnitude(Vector3 v) => v.Length;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).Length;

        /// <summary>The unit vector along v; the zero vector stays zero.</summary>
        public static Vector3 Normalize(Vector3 v)
        {
            float length = v.Length;
            // A zero-length vector is returned as it is, so there is no division by zero and no
            // NaN result.
            return length > 0f ? v / length : v;
        }

        /// <summary>
        /// Angle from this vector to <paramref name="other"/>, both projected into the plane,
        /// measured counter-clockwise about the plane normal (0 .. 2π).
        /// </summary>
        public float VectorAngle(Vector3 other, PlaneGPU plane)
        {
            // This removes each vector's component along the normal. The projection is exact only
            // when the normal has unit length.
            Vector3 a = this - plane.Normal * Dot(this, plane.Normal);
            Vector3 b = other - plane.Normal * Dot(other, plane.Normal);
            float lengths = a.Length * b.Length;
            // A vector that lies along the normal, or is zero, projects to nothing. In that case
            // the angle is reported as 0.
            if (lengths <= 0f)
                return 0f;
            // Rounding can push the ratio slightly past ±1, and Acos would then give NaN.
            float cos = XMath.Clamp(Dot(a, b) / lengths, -1f, 1f);
            float angle = XMath.Acos(cos);
            // Acos only covers 0..π. A cross product that points against the normal means a
            // clockwise turn, which is mapped to 2π − angle. Example with normal +Z: a = (1,0,0)
            // and b = (0,−1,0) give a cross of (0,0,−1), so the result is 2π − π/2 = 3π/2.
            return Dot(Cross(a, b), plane.Normal) < 0f ? 2f * XMath.PI - angle : angle;
        }

        public Point3d ToPoint3d() => new Point3d(X, Y, Z);
        public Point3f ToPoint3f() => new Point3f(X, Y, Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3 operator -(Vector3 v) => new Vector3(-v.X, -v.Y, -v.Z);
        public static Vector3 operator *(Vector3 v, float s) => new Vector3(v.X * s, v.Y * s, v.Z * s);
        public static Vector3 operator *(float s, Vector3 v) => v * s;
        public static Vector3 operator /(Vector3 v, float s) => new Vector3(v.X / s, v.Y / s, v.Z / s);

        public override string ToString() => X + "," + Y + "," + Z;
    }
}
