// Stand-in for ACadSharp's Hatch and its boundary paths (ACadSharp is not served here): the
// members JalroLia.Core's CAD files use. The DXF boundary data is read in its order; each edge
// keeps the positions of its numbers in the record, and writing puts the new numbers there.
using ACadSharp.IO;
using CSMath;

namespace ACadSharp.Entities;

public class Hatch : Entity
{
    public class BoundaryPath
    {
        public List<Edge> Edges { get; } = new();

        public abstract class Edge
        {
            /// <summary>Positions in the record of the numbers Values() gives, in that order.</summary>
            internal List<int> Slots { get; } = new();
            internal abstract IEnumerable<double> Values();
        }

        public class Line : Edge
        {
            public XY Start { get; set; }
            public XY End { get; set; }
            internal override IEnumerable<double> Values() => [Start.X, Start.Y, End.X, End.Y];
        }

        /// <summary>Circular arc edge; angles in radians.</summary>
        public class Arc : Edge
        {
            public XY Center { get; set; }
            public double Radius { get; set; }
            public double StartAngle { get; set; }
            public double EndAngle { get; set; }
            internal override IEnumerable<double> Values()
                => [Center.X, Center.Y, Radius, StartAngle * 180 / Math.PI, EndAngle * 180 / Math.PI];
        }

        public class Ellipse : Edge
        {
            public XY Center { get; set; }
            public XY MajorAxisEndPoint { get; set; }
            internal override IEnumerable<double> Values() => [Center.X, Center.Y, MajorAxisEndPoint.X, MajorAxisEndPoint.Y];
        }

        /// <summary>Polyline path; each vertex holds its bulge as Z.</summary>
        public class Polyline : Edge
        {
            public List<XYZ> Vertices { get; } = new();
            /// <summary>
            /// Only X and Y are written back. The bulge held in Z is read but never written, and
            /// neither is the weight held in Z by Spline control points.
            /// </summary>
            internal override IEnumerable<double> Values() => Vertices.SelectMany(v => new[] { v.X, v.Y });
        }

        public class Spline : Edge
        {
            public List<XYZ> ControlPoints { get; } = new();
            public List<XY> FitPoints { get; } = new();
            internal override IEnumerable<double> Values()
                => ControlPoints.SelectMany(v => new[] { v.X, v.Y }).Concat(FitPoints.SelectMany(v => new[] { v.X, v.Y }));
        }
    }

    public List<BoundaryPath> Paths { get; } = new();
    public List<XY> SeedPoints { get; } = new();
    public double Elevation { get; set; }
    public double PatternAngle { get; set; }
    public double PatternScale { get; set; } = 1;
    public XYZ Normal { get; set; }
    private readonly List<int> seedSlots = new();

    internal override void Read(DxfRecord r)
    {
        Elevation = r.Double(30); Normal = r.Normal();
        PatternAngle = r.Angle(52); PatternScale = r.Double(41, 1);
        var p = r.Pairs;
        int i = r.IndexOf(91) + 1;
        // The number of a pair with this code at i (moving on), else the default.
        double Num(int code, double dflt = 0)
            => i < p.Count && p[i].Code == code ? DxfRecord.Number(p[i++].Value) : dflt;
        double Slot(List<int> slots, int code)
        {
            slots.Add(i < p.Count && p[i].Code == code ? i : -1);
            return Num(code);
        }
        XY Point(int code, List<int> slots) => new(Slot(slots, code), Slot(slots, code + 10));
        for (int n = i > 0 ? r.Int(91) : 0; n > 0; n--)
        {
            var path = new BoundaryPath();
            Paths.Add(path);
            int flags = (int)Num(92);
            if ((flags & 2) != 0)
            {
                var pl = new BoundaryPath.Polyline();
                Num(72); Num(73);
                for (int k = (int)Num(93); k > 0; k--)
                {
                    var v = Point(10, pl.Slots);
                    pl.Vertices.Add(new XYZ(v.X, v.Y, Num(42)));
                }
                path.Edges.Add(pl);
            }
            else
                for (int k = (int)Num(93); k > 0; k--)
                    path.Edges.Add(ReadEdge((int)Num(72)));
            for (int k = (int)Num(97); k > 0; k--) Num(330);
        }
        BoundaryPath.Edge ReadEdge(int type)
        {
            switch (type)
            {
                case 1:
                    var li = new BoundaryPath.Line();
                    li.Start = Point(10, li.Slots); li.End = Point(11, li.Slots);
                    return li;
                case 2:
                    var a = new BoundaryPath.Arc();
                    a.Center = Point(10, a.Slots);
                    a.Radius = Slot(a.Slots, 40);
                    a.StartAngle = Slot(a.Slots, 50) * Math.PI / 180;
                    a.EndAngle = Slot(a.Slots, 51) * Math.PI / 180;
                    Num(73);
                    return a;
                case 3:
                    var e = new BoundaryPath.Ellipse();
                    e.Center = Point(10, e.Slots); e.MajorAxisEndPoint = Point(11, e.Slots);
                    Num(40); Num(50); Num(51); Num(73);
                    return e;
                default:
                    var s = new BoundaryPath.Spline();
                    Num(94); Num(73); Num(74);
                    int knots = (int)Num(95), controls = (int)Num(96);
                    for (; knots > 0; knots--) Num(40);
                    for (; controls > 0; controls--) { var c = Point(10, s.Slots); s.ControlPoints.Add(new XYZ(c.X, c.Y, Num(42, 1))); }
                    for (int k = (int)Num(97); k > 0; k--) s.FitPoints.Add(Point(11, s.Slots));
                    Num(12); Num(22); Num(13); Num(23);
                    return s;
            }
        }
        i = r.IndexOf(98) + 1;
        for (int n = i > 0 ? r.Int(98) : 0; n > 0; n--) SeedPoints.Add(Point(10, seedSlots));
    }

    /// <summary>
    /// Only numbers that were in the record when it was read are overwritten. A path, edge, vertex
    /// or seed point added later has no slot, and Zip stops at the shorter list, so it is not
    /// written. Elevation and Normal are not written at all. ACadSharp instead writes every path
    /// and value from the hatch object.
    /// </summary>
    internal override void Write(DxfValues w)
    {
        void Put(List<int> slots, IEnumerable<double> values)
        {
            foreach (var (slot, v) in slots.Zip(values))
                if (slot >= 0) w.At(slot, v);
        }
        foreach (var path in Paths)
            foreach (var edge in path.Edges)
                Put(edge.Slots, edge.Values());
        Put(seedSlots, SeedPoints.SelectMany(v => new[] { v.X, v.Y }));
        if (Record.IndexOf(52) is >= 0 and var a) w.At(a, PatternAngle * 180 / Math.PI);
        if (Record.IndexOf(41) is >= 0 and var s) w.At(s, PatternScale);
    }
}
