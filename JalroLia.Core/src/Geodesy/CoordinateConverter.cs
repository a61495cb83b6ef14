namespace JalroLia.Core.Geodesy;

/// <summary>
/// Rechnet Punkte eines Projektionssystems in ein anderes um: Rückwärtsrechnung im Quellsystem,
/// Datumsübergang DHDN ↔ ETRS89 (NTv2-Gitter oder 7-Parameter-Satz), Vorwärtsrechnung im Zielsystem.
/// Eine Instanz darf von mehreren Threads zugleich benutzt werden.
/// </summary>
public sealed class CoordinateConverter
{
    private readonly Ntv2Grid? _gitter;
    private int _ausserhalbGitter;

    /// <summary>Die Parameter der Kette ohne Gitter, so wie sie auch der Grafikkarten-Kernel bekommt.</summary>
    internal readonly Umrechnungskette Kette;

    public DatumMethode Methode { get; }

    /// <summary>Punkte, die das NTv2-Gitter nicht abdeckte und die daher über den 7-Parameter-Satz liefen.</summary>
    public int PunkteAusserhalbGitter => Volatile.Read(ref _ausserhalbGitter);

    /// <param name="datum">7-Parameter-Satz DHDN → ETRS89; ohne Angabe der bundesweite.</param>
    /// <param name="gitter">NTv2-Gitter DHDN → ETRS89; wo es fehlt, gilt der 7-Parameter-Satz.</param>
    public CoordinateConverter(Crs quelle, Crs ziel, DatumShiftSet? datum, Ntv2Grid? gitter)
    {
        Methode = quelle.Datum == ziel.Datum ? DatumMethode.Keiner
            : gitter is not null ? DatumMethode.Ntv2Gitter
            : DatumMethode.Helmert;
        _gitter = Methode == DatumMethode.Ntv2Gitter ? gitter : null;
        int richtung = Methode == DatumMethode.Keiner ? 0 : quelle.Datum == DatumKind.Dhdn ? 1 : -1;
        Kette = new Umrechnungskette(quelle, ziel, (datum ?? DatumShiftSet.Bundesweit).Parameters, richtung);
    }

    public void Transform(double x, double y, double h, out double x2, out double y2, out double h2)
    {
        ZielGeographisch(x, y, h, true, out double lat, out double lon, out h2);
        TransverseMercator.Forward(Kette.Ziel, lat, lon, out x2, out y2);
    }

    /// <summary>Geographische Breite und Länge (Grad) des Punkts im Datum des Zielsystems.</summary>
    public void ToGeographic(double x, double y, double h, out double lat, out double lon)
    {
        ZielGeographisch(x, y, h, false, out double latRad, out double lonRad, out _);
        lat = latRad * 180.0 / Math.PI;
        lon = lonRad * 180.0 / Math.PI;
    }

    /// <summary>
    /// Drehung und Maßstab der Umrechnung am Punkt, aus den Bildern zweier kurzer Strecken nach Ost und Nord.
    /// </summary>
    public LocalFrame ComputeLocalFrame(double x, double y, double h)
    {
        const double d = 1.0;
        Projizieren(x + d, y, h, out double ox1, out double oy1);
        Projizieren(x - d, y, h, out double ox0, out double oy0);
        Projizieren(x, y + d, h, out double nx1, out double ny1);
        Projizieren(x, y - d, h, out double nx0, out double ny0);
        double ex = (ox1 - ox0) / (2 * d), ey = (oy1 - oy0) / (2 * d);
        double nx = (nx1 - nx0) / (2 * d), ny = (ny1 - ny0) / (2 * d);
        return new LocalFrame(Math.Atan2(ey - nx, ex + ny), Math.Sqrt(ex * ny - ey * nx));
    }

    private void Projizieren(double x, double y, double h, out double x2, out double y2)
    {
        ZielGeographisch(x, y, h, false, out double lat, out double lon, out _);
        TransverseMercator.Forward(Kette.Ziel, lat, lon, out x2, out y2);
    }

    private void ZielGeographisch(double x, double y, double h, bool zaehlen,
        out double lat, out double lon, out double h2)
    {
        TransverseMercator.Reverse(Kette.Quelle, x, y, out lat, out lon);
        h2 = h;
        if (_gitter is not null && GitterVerschieben(ref lat, ref lon))
            return;
        if (_gitter is not null && zaehlen)
            Interlocked.Increment(ref _ausserhalbGitter);
        Kette.DatumWechseln(ref lat, ref lon, ref h2);
    }

    /// <summary>Das Gitter führt DHDN nach ETRS89; die Gegenrichtung wird iterativ angenähert.</summary>
    private bool GitterVerschieben(ref double lat, ref double lon)
    {
        if (Kette.Richtung > 0)
            return _gitter!.TryShift(lat, lon, out lat, out lon);

        double b = lat, l = lon;
        for (int i = 0; i < 4; i++)
        {
            if (!_gitter!.TryShift(b, l, out double bv, out double lv))
                return false;
            b += lat - bv;
            l += lon - lv;
        }
        lat = b;
        lon = l;
        return true;
    }
}

/// <summary>
/// Umrechnungskette ohne Gitter als reine Werte (auch als Kernel-Parameter nutzbar):
/// Quell- und Zielprojektion, Helmert-Satz und Richtung (1: DHDN → ETRS89, −1: zurück, 0: kein Datumsübergang).
/// </summary>
internal readonly struct Umrechnungskette
{
    public readonly TmParams Quelle, Ziel;
    public readonly HelmertParams Helmert;
    public readonly double AQuelle, E2Quelle, AZiel, E2Ziel;
    public readonly int Richtung;

    public Umrechnungskette(Crs quelle, Crs ziel, HelmertParams helmert, int richtung)
    {
        Quelle = quelle.TmParams;
        Ziel = ziel.TmParams;
        Helmert = helmert;
        AQuelle = quelle.Ellipsoid.A;
        E2Quelle = quelle.Ellipsoid.E2;
        AZiel = ziel.Ellipsoid.A;
        E2Ziel = ziel.Ellipsoid.E2;
        Richtung = richtung;
    }

    public static void Rechne(in Umrechnungskette k, double x, double y, double h,
        out double x2, out double y2, out double h2)
    {
        TransverseMercator.Reverse(k.Quelle, x, y, out double lat, out double lon);
        h2 = h;
        k.DatumWechseln(ref lat, ref lon, ref h2);
        TransverseMercator.Forward(k.Ziel, lat, lon, out x2, out y2);
    }

    /// <summary>Geographisch im Quelldatum → geographisch im Zieldatum über geozentrische Koordinaten.</summary>
    public void DatumWechseln(ref double lat, ref double lon, ref double h)
    {
        if (Richtung == 0)
            return;
        Helmert7.GeodeticToGeocentric(AQuelle, E2Quelle, lat, lon, h, out double gx, out double gy, out double gz);
        if (Richtung > 0)
            Helmert7.Apply(Helmert, gx, gy, gz, out gx, out gy, out gz);
        else
            Helmert7.ApplyInverse(Helmert, gx, gy, gz, out gx, out gy, out gz);
        Helmert7.GeocentricToGeodetic(AZiel, E2Ziel, gx, gy, gz, out lat, out lon, out h);
    }
}
