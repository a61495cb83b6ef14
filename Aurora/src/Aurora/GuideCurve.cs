using System.Drawing;
using Rhino.Geometry;

namespace Aurora
{
    /// <summary>A curve drawn in the viewport while a brush is held, with its colour and line thickness.</summary>
    public class GuideCurve
    {
        public Curve curve;
        public Color color;
        public int thickness;
    }
}
