using System;
using System.Linq;
using Rhino.Geometry;
using Rhino.UI;
using ILGPU;
using ILGPU.Runtime;
using ILGPU.Algorithms;
using ILGPU.Algorithms.Random;


namespace PainterlyExpansion.PainterlyTypes
{
    public struct MathGPU
    {
        // Square root by a fixed number of Newton iterations, for use in GPU kernels
        public static float Sqrt(float x)
        {
            if (x == 0f) return 0f;
            float val = XMath.Sqrt(x);
            int iter = 0;
            while (iter++ < 5)
            {
                val = 0.5f * (val + x / val);
            }
            return val;
        }
    }
    public struct PlaneGPU
    {
        public Vector3 Origin;
        public Vector3 Normal;

        //It's more robust if the normal is normalized
        public PlaneGPU(Vector3 _Origin, Vector3 _Normal)
        {
            Origin = _Origin;
            Normal = Vector3.Normalize(_Normal);
        }

        //Returns the closest point to the plane
        //Subtract the normal from the point and dot product it together
        public Vector3 ClosestPoint(Vector3 point)
        {
            float dist = Vector3.Dot(point - Origin, Normal);
            return point - Normal * dist;
        }
    }


}
