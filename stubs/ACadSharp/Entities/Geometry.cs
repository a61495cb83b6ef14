// Stand-in for ACadSharp's simple geometric entities (ACadSharp is not served here):
// the members JalroLia.Core's CAD files use, with their DXF group codes. Angles in radians.
using ACadSharp.IO;
using CSMath;

namespace ACadSharp.Entities;

public class Line : Entity
{
    public XYZ StartPoint { get; set; }
    public XYZ EndPoint { get; set; }
    internal override void Read(DxfRecord r) { StartPoint = r.Xyz(10); EndPoint = r.Xyz(11); }
    internal override void Write(DxfValues w) { w.Xyz(10, StartPoint); w.Xyz(11, EndPoint); }
}

public class Point : Entity
{
    public XYZ Location { get; set; }
    public XYZ Normal { get; set; }
    internal override void Read(DxfRecord r) { Location = r.Xyz(10); Normal = r.Normal(); }
    /// <summary>
    /// Normal is read but not written back, here and in Circle, Arc, Solid and Shape below;
    /// ACadSharp's writer writes the entity's normal (group 210).
    /// </summary>
    internal override void Write(DxfValues w) => w.Xyz(10, Location);
}

public class Circle : Entity
{
    public XYZ Center { get; set; }
    public double Radius { get; set; }
    public XYZ Normal { get; set; }
    internal override void Read(DxfRecord r) { Center = r.Xyz(10); Radius = r.Double(40); Normal = r.Normal(); }
    internal override void Write(DxfValues w) { w.Xyz(10, Center); w.Add(40, Radius); }
}

public class Arc : Circle
{
    public double StartAngle { get; set; }
    public double EndAngle { get; set; }
    internal override void Read(DxfRecord r) { base.Read(r); StartAngle = r.Angle(50); EndAngle = r.Angle(51); }
    internal override void Write(DxfValues w) { base.Write(w); w.Angle(50, StartAngle); w.Angle(51, EndAngle); }
}

public class Ellipse : Entity
{
    public XYZ Center { get; set; }
    /// <summary>End of the major axis, relative to the centre.</summary>
    public XYZ MajorAxisEndPoint { get; set; }
    /// <summary>
    /// Only the centre and major axis are read. ACadSharp's Ellipse also holds the axis ratio and
    /// the start and end parameters (groups 40, 41, 42), which go unread here.
    /// </summary>
    internal override void Read(DxfRecord r) { Center = r.Xyz(10); MajorAxisEndPoint = r.Xyz(11); }
    internal override void Write(DxfValues w) { w.Xyz(10, Center); w.Xyz(11, MajorAxisEndPoint); }
}

public class XLine : Entity
{
    public XYZ FirstPoint { get; set; }
    public XYZ Direction { get; set; }
    internal override void Read(DxfRecord r) { FirstPoint = r.Xyz(10); Direction = r.Xyz(11); }
    internal override void Write(DxfValues w) { w.Xyz(10, FirstPoint); w.Xyz(11, Direction); }
}

public class Ray : Entity
{
    public XYZ StartPoint { get; set; }
    public XYZ Direction { get; set; }
    internal override void Read(DxfRecord r) { StartPoint = r.Xyz(10); Direction = r.Xyz(11); }
    internal override void Write(DxfValues w) { w.Xyz(10, StartPoint); w.Xyz(11, Direction); }
}

/// <summary>SOLID: four corners (group codes 10 to 13).</summary>
public class Solid : Entity
{
    public XYZ FirstCorner { get; set; }
    public XYZ SecondCorner { get; set; }
    public XYZ ThirdCorner { get; set; }
    public XYZ FourthCorner { get; set; }
    public XYZ Normal { get; set; }

    internal override void Read(DxfRecord r)
    {
        (FirstCorner, SecondCorner, ThirdCorner, FourthCorner) = (r.Xyz(10), r.Xyz(11), r.Xyz(12), r.Xyz(13));
        Normal = r.Normal();
    }

    internal override void Write(DxfValues w) => w.Points(10, FirstCorner, SecondCorner, ThirdCorner, FourthCorner);
}

/// <summary>3DFACE: four corners (group codes 10 to 13).</summary>
public class Face3D : Entity
{
    public XYZ FirstCorner { get; set; }
    public XYZ SecondCorner { get; set; }
    public XYZ ThirdCorner { get; set; }
    public XYZ FourthCorner { get; set; }

    internal override void Read(DxfRecord r)
        => (FirstCorner, SecondCorner, ThirdCorner, FourthCorner) = (r.Xyz(10), r.Xyz(11), r.Xyz(12), r.Xyz(13));

    internal override void Write(DxfValues w) => w.Points(10, FirstCorner, SecondCorner, ThirdCorner, FourthCorner);
}

public class Shape : Entity
{
    public XYZ InsertionPoint { get; set; }
    public double Size { get; set; }
    public double Rotation { get; set; }
    public XYZ Normal { get; set; }

    internal override void Read(DxfRecord r)
    {
        InsertionPoint = r.Xyz(10); Size = r.Double(40); Rotation = r.Angle(50); Normal = r.Normal();
    }

    internal override void Write(DxfValues w) { w.Xyz(10, InsertionPoint); w.Add(40, Size); w.Angle(50, Rotation); }
}

public class Tolerance : Entity
{
    public XYZ InsertionPoint { get; set; }
    internal override void Read(DxfRecord r) => InsertionPoint = r.Xyz(10);
    internal override void Write(DxfValues w) => w.Xyz(10, InsertionPoint);
}

/// <summary>Base of WIPEOUT (and raster images): insertion point and the U/V pixel vectors.</summary>
public abstract class CadWipeoutBase : Entity
{
    public XYZ InsertPoint { get; set; }
    public XYZ UVector { get; set; }
    public XYZ VVector { get; set; }
    internal override void Read(DxfRecord r) { InsertPoint = r.Xyz(10); UVector = r.Xyz(11); VVector = r.Xyz(12); }
    internal override void Write(DxfValues w) { w.Xyz(10, InsertPoint); w.Xyz(11, UVector); w.Xyz(12, VVector); }
}

public class Wipeout : CadWipeoutBase { }
