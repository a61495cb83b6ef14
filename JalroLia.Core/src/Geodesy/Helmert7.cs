namespace JalroLia.Core.Geodesy;

/// <summary>
/// Sieben-Parameter-Helmert-Umrechnung im geozentrischen kartesischen Raum.
///
/// Ablauf beim Übergang von einem Ellipsoiden ins ETRS89-System: geodätisch → geozentrisch auf dem
/// Ausgangsellipsoid, Helmert-Drehung/-Skalierung/-Verschiebung, geozentrisch → geodätisch auf dem
/// Zielellipsoid. Die horizontalen und die ellipsoidischen Höhen werden rein räumlich verwandelt –
/// ein Geoidhöhen-Austausch findet nicht statt.
/// </summary>
public static class Helmert7
{
    /// <summary>Geodätische Breite (rad), Länge (rad), ellipsoidische Höhe (m) → geozentrische x/y/z (m).</summary>
    public static void GeodeticToGeocentric(double a, double e2, double latRad, double lonRad, double h,
        out double x, out double y, out double z)
    {
        double sinB = Math.Sin(latRad);
        double cosB = Math.Cos(latRad);
        double v = a / Math.Sqrt(1 - e2 * sinB * sinB);
        x = (v + h) * cosB * Math.Cos(lonRad);
        y = (v + h) * cosB * Math.Sin(lonRad);
        z = (v * (1 - e2) + h) * sinB;
    }

    /// <summary>
    /// Geozentrische x/y/z (m) → geodätische Breite (rad), Länge (rad), ellipsoidische Höhe (m) –
    /// Umkehrung von <see cref="GeodeticToGeocentric"/>. Startwert nach Bowring, danach höchstens
    /// fünf Iterationsschritte über die geodätische Breite.
    /// </summary>
    public static void GeocentricToGeodetic(double a, double e2, double x, double y, double z,
        out double latRad, out double lonRad, out double h)
    {
        double b = a * Math.Sqrt(1 - e2);
        double ep2 = e2 / (1 - e2);
        double p = Math.Sqrt(x * x + y * y);
        lonRad = Math.Atan2(y, x);

        if (p < 1e-9)
        {
            latRad = z >= 0 ? Math.PI / 2 : -Math.PI / 2;
            h = Math.Abs(z) - b;
            return;
        }

        double theta = Math.Atan2(z * a, p * b);
        double sinT = Math.Sin(theta);
        double cosT = Math.Cos(theta);
        double phi = Math.Atan2(z + ep2 * b * sinT * sinT * sinT,
                                p - e2 * a * cosT * cosT * cosT);

        double lat = phi;
        double v = a;
        for (int i = 0; i < 5; i++)
        {
            double sinP = Math.Sin(lat);
            v = a / Math.Sqrt(1 - e2 * sinP * sinP);
            double next = Math.Atan2(z + e2 * v * sinP, p);
            double delta = next - lat;
            lat = next;
            if (delta is < 1e-16 and > -1e-16)
                break;
        }

        double sinLat = Math.Sin(lat);
        v = a / Math.Sqrt(1 - e2 * sinLat * sinLat);

        latRad = lat;
        h = Math.Abs(lat) < 1.0
            ? p / Math.Cos(lat) - v
            : z / sinLat - v * (1 - e2);
    }

    /// <summary>
    /// Wendet den Helmert-Satz an: Drehung und Skalierung der geozentrischen Koordinaten,
    /// danach Verschiebung.
    /// </summary>
    public static void Apply(in HelmertParams p, double x, double y, double z,
        out double xo, out double yo, out double zo)
    {
        double s = p.Scale;
        xo = p.Dx + s * (x - p.Rz * y + p.Ry * z);
        yo = p.Dy + s * (p.Rz * x + y - p.Rx * z);
        zo = p.Dz + s * (-p.Ry * x + p.Rx * y + z);
    }

    /// <summary>
    /// Umkehrung von <see cref="Apply"/>: Verschiebung abziehen, Skalierung zurücknehmen und die
    /// Drehmatrix exakt invertieren.
    /// </summary>
    public static void ApplyInverse(in HelmertParams p, double x, double y, double z,
        out double xo, out double yo, out double zo)
    {
        double a = (x - p.Dx) / p.Scale;
        double b = (y - p.Dy) / p.Scale;
        double c = (z - p.Dz) / p.Scale;

        double rx = p.Rx, ry = p.Ry, rz = p.Rz;
        double d = 1.0 / (1.0 + p.RotationSquared);

        xo = d * (a + rz * b - ry * c + rx * (rx * a + ry * b + rz * c));
        yo = d * (-rz * a + b + rx * c + ry * (rx * a + ry * b + rz * c));
        zo = d * (ry * a - rx * b + c + rz * (rx * a + ry * b + rz * c));
    }
}
