namespace JalroLia.Core.Geodesy;

/// <summary>
/// Rotationsellipsoid mit großer Halbachse <see cref="A"/> und reziproker Abplattung
/// <see cref="InverseFlattening"/>. Alle weiteren Konstanten ergeben sich daraus, nicht umgekehrt.
///
/// Abplattung f = 1/InverseFlattening, Exzentrizität² e² = f·(2 − f), zweite Exzentrizität²
/// e'² = e²/(1 − e²), dritter Abplattungsparameter n = f/(2 − f).
/// </summary>
public readonly record struct Ellipsoid(string Name, double A, double InverseFlattening)
{
    /// <summary>Bessel 1841 – Referenzellipsoid des DHDN und aller deutschen Gauß-Krüger-Zonen.</summary>
    public static readonly Ellipsoid Bessel1841 = new("Bessel 1841", 6377397.155, 299.1528128);

    /// <summary>GRS 80 – Referenzellipsoid von ETRS89 und allen UTM-Zonen, die sich darauf beziehen.</summary>
    public static readonly Ellipsoid Grs80 = new("GRS 80", 6378137.0, 298.257222101);

    /// <summary>WGS 84 – Referenzellipsoid des World Geodetic System 1984.</summary>
    public static readonly Ellipsoid Wgs84 = new("WGS 84", 6378137.0, 298.257223563);

    public double F => 1.0 / InverseFlattening;
    public double B => A * (1.0 - F);
    public double E2 => F * (2.0 - F);
    public double Ep2 => E2 / (1.0 - E2);
    public double N => F / (2.0 - F);
}
