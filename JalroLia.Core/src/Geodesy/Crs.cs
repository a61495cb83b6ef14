namespace JalroLia.Core.Geodesy;

/// <summary>Datum, auf dem in einem CRS die horizontalen Koordinaten tatsächlich beruhen.</summary>
public enum DatumKind
{
    /// <summary>Deutsches Hauptdreiecksnetz 1983 – DHDN-Frame, auf Bessel 1841 bezogen.</summary>
    Dhdn,

    /// <summary>Europäisches Terrestrisches Referenzsystem 1989 – ETRS89-Frame, auf GRS 80 bezogen.</summary>
    Etrs89,
}

/// <summary>
/// Ein Projektionssystem (Transverse Mercator, EPSG:9807): Ellipsoid, Hauptmeridian, Maßstabsfaktor
/// und Falsch-Ost-/Nordwert einer Zone.
/// </summary>
public sealed record Crs(
    string Id,
    string Name,
    int EpsgCode,
    Ellipsoid Ellipsoid,
    double CentralMeridianDeg,
    double ScaleFactor,
    double FalseEasting,
    double FalseNorthing,
    DatumKind Datum,
    int ZoneNumber)
{
    public TmParams TmParams => new(Ellipsoid, CentralMeridianDeg, ScaleFactor, FalseEasting, FalseNorthing);

    /// <summary>
    /// Grobe Plausibilität von Rechts- und Hochwert: nicht unendlich, Rechtswert nah am Hauptmeridian,
    /// Hochwert im deutschen Bereich. Genügt um nach Projektwechsel ein abwegiges Koordinatenpaar abzufangen.
    /// </summary>
    public bool IstPlausibel(double x, double y)
    {
        if (!double.IsFinite(x) || !double.IsFinite(y))
            return false;

        double halbesZonenfenster = Datum == DatumKind.Dhdn ? 200_000 : 500_000;
        if (Math.Abs(x - FalseEasting) > halbesZonenfenster)
            return false;

        return y is >= 3_500_000 and <= 7_500_000;
    }

    public override string ToString()
        => $"{Name} (EPSG:{EpsgCode})";
}
