// Stand-in for ACadSharp's texts and block inserts (ACadSharp is not served here): the members
// JalroLia.Core's CAD files use, with their DXF group codes. Angles in radians.
using ACadSharp.IO;
using CSMath;

namespace ACadSharp.Entities;

/// <summary>TEXT (and, as AttributeEntity, ATTRIB).</summary>
public class TextEntity : Entity
{
    public XYZ InsertPoint { get; set; }
    public XYZ AlignmentPoint { get; set; }
    public double Height { get; set; }
    public double Rotation { get; set; }
    public XYZ Normal { get; set; }

    internal override void Read(DxfRecord r)
    {
        InsertPoint = r.Xyz(10); AlignmentPoint = r.Xyz(11);
        Height = r.Double(40); Rotation = r.Angle(50); Normal = r.Normal();
    }

    internal override void Write(DxfValues w)
    {
        w.Xyz(10, InsertPoint); w.Xyz(11, AlignmentPoint); w.Add(40, Height); w.Angle(50, Rotation);
    }
}

public class AttributeEntity : TextEntity { }

/// <summary>MTEXT; its AlignmentPoint is the direction of the text's X axis (group 11, else from the angle 50).</summary>
public class MText : Entity
{
    public XYZ InsertPoint { get; set; }
    public XYZ AlignmentPoint { get; set; }
    public double Height { get; set; }
    public double RectangleWidth { get; set; }
    public double RectangleHeight { get; set; }
    public XYZ Normal { get; set; }
    private XYZ fromAngle;

    internal override void Read(DxfRecord r)
    {
        var a = r.Angle(50);
        fromAngle = new XYZ(Math.Cos(a), Math.Sin(a), 0);
        InsertPoint = r.Xyz(10); AlignmentPoint = r.Count(11) > 0 ? r.Xyz(11) : fromAngle;
        Height = r.Double(40); RectangleWidth = r.Double(41); RectangleHeight = r.Double(46); Normal = r.Normal();
    }

    internal override void Write(DxfValues w)
    {
        w.Xyz(10, InsertPoint); w.Xyz(11, AlignmentPoint, fromAngle);
        w.Add(40, Height); w.Add(41, RectangleWidth); w.Add(46, RectangleHeight);
    }
}

/// <summary>INSERT; its ATTRIB entities follow it up to a SEQEND.</summary>
public class Insert : Entity
{
    public XYZ InsertPoint { get; set; }
    public double XScale { get; set; } = 1;
    public double YScale { get; set; } = 1;
    public double Rotation { get; set; }
    public XYZ Normal { get; set; }
    public List<AttributeEntity> Attributes { get; } = new();

    internal override IEnumerable<Entity> Following => Attributes;

    internal override void Read(DxfRecord r)
    {
        InsertPoint = r.Xyz(10); XScale = r.Double(41, 1); YScale = r.Double(42, 1);
        Rotation = r.Angle(50); Normal = r.Normal();
    }

    internal override void Write(DxfValues w)
    {
        w.Xyz(10, InsertPoint); w.Add(41, XScale, 1); w.Add(42, YScale, 1); w.Angle(50, Rotation);
    }
}
