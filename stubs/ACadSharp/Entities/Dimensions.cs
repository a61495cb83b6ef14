// Stand-in for ACadSharp's dimensions (ACadSharp is not served here): the members JalroLia.Core's
// CAD files use, with their DXF group codes. Angles in radians.
using ACadSharp.IO;
using ACadSharp.Tables;
using CSMath;

namespace ACadSharp.Entities;

/// <summary>DIMENSION; the kind is the low bits of group 70.</summary>
public abstract class Dimension : Entity
{
    /// <summary>The anonymous block that draws the dimension (group 2).</summary>
    public BlockRecord? Block { get; set; }
    public XYZ InsertionPoint { get; set; }
    public XYZ DefinitionPoint { get; set; }
    public XYZ TextMiddlePoint { get; set; }
    public double TextRotation { get; set; }
    public double HorizontalDirection { get; set; }
    public XYZ Normal { get; set; }
    internal string? BlockName { get; private set; }

    internal override void Read(DxfRecord r)
    {
        BlockName = r.Get(2);
        DefinitionPoint = r.Xyz(10); TextMiddlePoint = r.Xyz(11); InsertionPoint = r.Xyz(12);
        TextRotation = r.Angle(53); HorizontalDirection = r.Angle(51); Normal = r.Normal();
    }

    /// <summary>
    /// Block and Normal are not written, so a new Block or Normal leaves group 2 and the extrusion
    /// in the record as it was read; ACadSharp's DxfWriter writes both from the dimension.
    /// </summary>
    internal override void Write(DxfValues w)
    {
        w.Points(10, DefinitionPoint, TextMiddlePoint, InsertionPoint);
        w.Angle(53, TextRotation); w.Angle(51, HorizontalDirection);
    }
}

/// <summary>Aligned dimension; also read for the rotated (linear) kind, which has the same points.</summary>
public class DimensionAligned : Dimension
{
    public XYZ FirstPoint { get; set; }
    public XYZ SecondPoint { get; set; }
    internal override void Read(DxfRecord r) { base.Read(r); FirstPoint = r.Xyz(13); SecondPoint = r.Xyz(14); }
    internal override void Write(DxfValues w) { base.Write(w); w.Xyz(13, FirstPoint); w.Xyz(14, SecondPoint); }
}

public class DimensionAngular2Line : Dimension
{
    public XYZ FirstPoint { get; set; }
    public XYZ SecondPoint { get; set; }
    public XYZ AngleVertex { get; set; }

    internal override void Read(DxfRecord r)
    {
        base.Read(r);
        (FirstPoint, SecondPoint, AngleVertex) = (r.Xyz(13), r.Xyz(14), r.Xyz(15));
    }

    internal override void Write(DxfValues w) { base.Write(w); w.Points(13, FirstPoint, SecondPoint, AngleVertex); }
}

public class DimensionAngular3Pt : Dimension
{
    public XYZ FirstPoint { get; set; }
    public XYZ SecondPoint { get; set; }
    public XYZ AngleVertex { get; set; }

    internal override void Read(DxfRecord r)
    {
        base.Read(r);
        (FirstPoint, SecondPoint, AngleVertex) = (r.Xyz(13), r.Xyz(14), r.Xyz(15));
    }

    internal override void Write(DxfValues w) { base.Write(w); w.Points(13, FirstPoint, SecondPoint, AngleVertex); }
}

public class DimensionDiameter : Dimension
{
    public XYZ AngleVertex { get; set; }
    internal override void Read(DxfRecord r) { base.Read(r); AngleVertex = r.Xyz(15); }
    internal override void Write(DxfValues w) { base.Write(w); w.Xyz(15, AngleVertex); }
}

public class DimensionRadius : Dimension
{
    public XYZ AngleVertex { get; set; }
    internal override void Read(DxfRecord r) { base.Read(r); AngleVertex = r.Xyz(15); }
    internal override void Write(DxfValues w) { base.Write(w); w.Xyz(15, AngleVertex); }
}

public class DimensionOrdinate : Dimension
{
    public XYZ FeatureLocation { get; set; }
    public XYZ LeaderEndpoint { get; set; }
    internal override void Read(DxfRecord r) { base.Read(r); FeatureLocation = r.Xyz(13); LeaderEndpoint = r.Xyz(14); }
    internal override void Write(DxfValues w) { base.Write(w); w.Xyz(13, FeatureLocation); w.Xyz(14, LeaderEndpoint); }
}
