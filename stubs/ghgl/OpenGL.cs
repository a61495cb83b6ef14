// Stands in for ghgl's OpenGL bindings, its per-frame texture cache and Rhino's native texture handles.
// There is no GL context here: buffer calls do nothing and hand out no names; no depth texture exists.
using System;

namespace ghgl
{
    public static class OpenGL
    {
        public static void glGenBuffers(int n, out uint[] buffers) { buffers = new uint[n]; }
        public static void glBindBuffer(uint target, uint buffer) { }
        public static void glBufferData(uint target, IntPtr size, IntPtr data, uint usage) { }
    }

    public static class PerFrameCache
    {
        public static IntPtr GetPreviousDepthPtr(GLShaderComponentBase component) => IntPtr.Zero;
    }

    public static class Rhino7NativeMethods
    {
        public static uint RhTexture2dHandle(IntPtr texture2d) => 0;
    }
}

namespace ghgl.PlatformGL
{
    public static class WindowsGL
    {
        public static IntPtr wglGetProcAddress(string name) => IntPtr.Zero;
    }
}

namespace ghgl
{
    /// <summary>A mat4 uniform value: the 16 entries of a transform in GL's column-major order.</summary>
    public struct Mat4
    {
        public float[] Values;

        public Mat4(Rhino.Geometry.Transform t)
        {
            Values = new float[16];
            for (int r = 0; r < 4; r++)
                for (int c = 0; c < 4; c++)
                    Values[c * 4 + r] = (float)t[r, c];
        }
    }
}
