// Stand-in for CSMath (shipped with ACadSharp, not served here): the two vector types
// JalroLia.Core's CAD files use.
namespace CSMath;

public readonly record struct XYZ(double X, double Y, double Z);

public readonly record struct XY(double X, double Y);
