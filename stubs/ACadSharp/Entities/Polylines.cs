// Stand-in for ACadSharp's polylines, splines, leaders, multilines and meshes (ACadSharp is not
// served here): the members JalroLia.Core's CAD files use, with their DXF group codes.
using ACadSharp.IO;
using CSMath;

namespace ACadSharp.Entities;

public class LwPolyline : Entity
{
    /// <summary>
    /// Only the location is kept for each vertex; ACadSharp's LwPolyline.Vertex also has Bulge,
    /// StartWidth and EndWidth, which here are left in the record as read and written back
    /// unchanged.
    /// </summary>
    public class Vertex
    {
        public XY Location { get; set; }
    }

    public List<Vertex> Vertices { get; } = new();
    public double Elevation { get; set; }
    public XYZ Normal { get; set; }

    internal override void Read(DxfRecord r)
    {
        for (int i = 0; i < r.Count(10); i++) Vertices.Add(new Vertex { Location = r.Xy(10, i) });
        Elevation = r.Double(38);
        Normal = r.Normal();
    }

    internal override void Write(DxfValues w) { foreach (var v in Vertices) w.Xy(10, v.Location); }
}

/// <summary>A VERTEX of a POLYLINE.</summary>
public class Vertex : Entity
{
    public XYZ Location { get; set; }
    internal override void Read(DxfRecord r) => Location = r.Xyz(10);
    internal override void Write(DxfValues w) => w.Xyz(10, Location);
}

/// <summary>POLYLINE: its vertices follow it as VERTEX entities up to a SEQEND.</summary>
public abstract class Polyline : Entity
{
    /// <summary>The vertices; the face records of a polyface mesh are not among them.</summary>
    public List<Vertex> Vertices { get; } = new();

    /// <summary>Every entity that followed the POLYLINE, face records included.</summary>
    internal List<Entity> Sequence { get; } = new();

    internal override IEnumerable<Entity> Following => Sequence;
}

public class Polyline2D : Polyline
{
    public XYZ Normal { get; set; }
    internal override void Read(DxfRecord r) => Normal = r.Normal();
}

public class Polyline3D : Polyline { }

public class PolyfaceMesh : Polyline { }

public class PolygonMesh : Polyline { }

public class Spline : Entity
{
    public List<XYZ> ControlPoints { get; } = new();
    public List<XYZ> FitPoints { get; } = new();
    public XYZ StartTangent { get; set; }
    public XYZ EndTangent { get; set; }

    internal override void Read(DxfRecord r)
    {
        for (int i = 0; i < r.Count(10); i++) ControlPoints.Add(r.Xyz(10, i));
        for (int i = 0; i < r.Count(11); i++) FitPoints.Add(r.Xyz(11, i));
        StartTangent = r.Xyz(12);
        EndTangent = r.Xyz(13);
    }

    internal override void Write(DxfValues w)
    {
        foreach (var p in ControlPoints) w.Xyz(10, p);
        foreach (var p in FitPoints) w.Xyz(11, p);
        w.Xyz(12, StartTangent);
        w.Xyz(13, EndTangent);
    }
}

public class Leader : Entity
{
    public List<XYZ> Vertices { get; } = new();
    public double TextHeight { get; set; }

    internal override void Read(DxfRecord r)
    {
        for (int i = 0; i < r.Count(10); i++) Vertices.Add(r.Xyz(10, i));
        TextHeight = r.Double(40);
    }

    internal override void Write(DxfValues w) { foreach (var p in Vertices) w.Xyz(10, p); w.Add(40, TextHeight); }
}

public class MLine : Entity
{
    public class Vertex
    {
        public XYZ Position { get; set; }
    }

    public XYZ StartPoint { get; set; }
    public List<Vertex> Vertices { get; } = new();
    public double ScaleFactor { get; set; }

    internal override void Read(DxfRecord r)
    {
        StartPoint = r.Xyz(10);
        for (int i = 0; i < r.Count(11); i++) Vertices.Add(new Vertex { Position = r.Xyz(11, i) });
        ScaleFactor = r.Double(40, 1);
    }

    internal override void Write(DxfValues w)
    {
        w.Xyz(10, StartPoint);
        foreach (var v in Vertices) w.Xyz(11, v.Position);
        w.Add(40, ScaleFactor, 1);
    }
}

public class Mesh : Entity
{
    public List<XYZ> Vertices { get; } = new();
    internal override void Read(DxfRecord r) { for (int i = 0; i < r.Count(10); i++) Vertices.Add(r.Xyz(10, i)); }
    internal override void Write(DxfValues w) { foreach (var p in Vertices) w.Xyz(10, p); }
}
