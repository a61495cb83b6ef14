// Stand-in for ACadSharp's MultiLeader (ACadSharp is not served here): the members
// JalroLia.Core's CAD files use. DxfReader does not model MULTILEADER; it keeps it unchanged.
namespace ACadSharp.Entities;

public class MultiLeader : Entity
{
    public double BlockContentRotation { get; set; }
    public double ArrowheadSize { get; set; }
    public double LandingDistance { get; set; }
}
