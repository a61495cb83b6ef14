namespace JalroLia.Core.Geodesy;

/// <summary>
/// Drehung und Maßstab, mit denen eine Umrechnung die Umgebung eines Punkts abbildet:
/// um wie viel sich Richtungen drehen (gegen den Uhrzeigersinn positiv) und Strecken ändern.
/// </summary>
public sealed record LocalFrame(double RotationRad, double Scale)
{
    public double RotationDeg => RotationRad * 180.0 / Math.PI;

    /// <summary>Maßstabsabweichung in Millionsteln (ppm).</summary>
    public double ScalePpm => (Scale - 1.0) * 1e6;
}
