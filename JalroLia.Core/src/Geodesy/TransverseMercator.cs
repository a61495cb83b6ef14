/*
 * Converts between geodetic latitude/longitude and transverse Mercator easting/northing using
 * Krüger series carried to the sixth power of N. A TmParams value is built once per projection; it
 * derives every series coefficient from the ellipsoid, and both Forward and Reverse only read it.
 * Forward goes through the conformal latitude and the spherical coordinates xi/eta, then adds the
 * A1..A6 series. Reverse removes the B1..B6 series from xi/eta and iterates from conformal back to
 * geodetic latitude.
 */
using System.Runtime.CompilerServices;

namespace JalroLia.Core.Geodesy;

/// <summary>
/// Vorberechnete Koeffizienten und Grunddaten eines Transversal-Merkator-
/// Projektionssystems (Gauß-Krüger-Streifen 3°, UTM 6°).
/// </summary>
public readonly struct TmParams
{
    /// <summary>
    /// A is the ellipsoid's A, E is the square root of its E2, and Lambda0 is the central meridian
    /// in radians.
    /// </summary>
    public readonly double A, E, N, ARect, K0, Lambda0, FalseEasting, FalseNorthing;
    public readonly double A1, A2, A3, A4, A5, A6;
    public readonly double B1, B2, B3, B4, B5, B6;

    public TmParams(Ellipsoid ellipsoid, double centralMeridianDeg, double k0, double falseEasting, double falseNorthing)
    {
        this.A = ellipsoid.A;
        this.E = Math.Sqrt(ellipsoid.E2);
        this.K0 = k0;
        this.Lambda0 = centralMeridianDeg * Math.PI / 180.0;
        this.FalseEasting = falseEasting;
        this.FalseNorthing = falseNorthing;

        double n = ellipsoid.N; this.N = n;
        double n2 = n * n;
        double n3 = n2 * n;
        double n4 = n3 * n;
        double n5 = n4 * n;
        double n6 = n5 * n;

        // ARect is A/(1+N)·(1+N²/4+N⁴/64+N⁶/256); scaled by K0 it turns the dimensionless xi/eta
        // into metres.
        this.ARect = ellipsoid.A / (1 + n) * (1 + n2 / 4 + n4 / 64 + n6 / 256);

        // Ak weights the terms of angle 2k·xi and 2k·eta in Forward.
        this.A1 = n / 2 - 2 * n2 / 3 + 5 * n3 / 16 + 41 * n4 / 180 - (127 * n5 / 288) + 7891 * n6 / 37800;
        this.A2 = 13 * n2 / 48 - 3 * n3 / 5 + 557 * n4 / 1440 + 281 * n5 / 630 - (1983433 * n6 / 1935360);
        this.A3 = 61 * n3 / 240 - 103 * n4 / 140 + 15061 * n5 / 26880 + 167603 * n6 / 181440;
        this.A4 = 49561 * n4 / 161280 - 179 * n5 / 168 + 6601661 * n6 / 7257600;
        this.A5 = 34729 * n5 / 80640 - 3418889 * n6 / 1995840;
        this.A6 = 212378941 * n6 / 319334400;

        // The inverse coefficients Bk are subtracted in Reverse at the same 2k angles.
        this.B1 = n / 2 - 2 * n2 / 3 + 37 * n3 / 96 - n4 / 360 - (81 * n5 / 512) + 96199 * n6 / 604800;
        this.B2 = n2 / 48 + n3 / 15 - 437 * n4 / 1440 + 46 * n5 / 105 - (1118711 * n6 / 3870720);
        this.B3 = 17 * n3 / 480 - 37 * n4 / 840 - 209 * n5 / 4480 + 5569 * n6 / 90720;
        this.B4 = 4397 * n4 / 161280 - 11 * n5 / 504 - (830251 * n6 / 7257600);
        this.B5 = 4583 * n5 / 161280 - 108847 * n6 / 3991680;
        this.B6 = 20648693 * n6 / 638668800;
    }
}

/// <summary>
/// Krüger-Reihen für Vorwärts- (geographisch → Gauß-Krüger-Koordinaten) und
/// Rückwärtsrechnung (Gauß-Krüger-Koordinaten → geographisch).
/// </summary>
public static class TransverseMercator
{
    /// <summary>Geodätische Breite/Länge → Gauß-Krüger/UTM-Koordinaten.</summary>
    public static void Forward(in TmParams p, double latRad, double lonRad, out double easting, out double northing)
    {
        // Keeps the offset from the central meridian in (-π, π], e.g. 179° against a −177°
        // meridian gives 356°, folded to −4°.
        double dLambda = NormalizeLongitude(lonRad - p.Lambda0);

        // Konforme Breite (geschlossen, ohne Iteration).
        double sinPhi = Math.Sin(latRad);
        // For the third flattening n, 2√n/(1+n) equals the eccentricity, so psi is the tangent of
        // the conformal latitude.
        double ratio = 2 * Math.Sqrt(p.N) / (1 + p.N);
        double psi = Math.Sinh(Atanh(sinPhi) - ratio * Atanh(ratio * sinPhi));

        double cosDL = Math.Cos(dLambda);
        double sinDL = Math.Sin(dLambda);
        // On the central meridian sinDL is 0, so eta is 0 and xi is atan(psi), the conformal
        // latitude itself.
        double xi = Math.Atan2(psi, cosDL);
        double eta = Asinh(sinDL / Math.Sqrt(psi * psi + cosDL * cosDL));

        double xi2 = xi + p.A1 * Math.Sin(2 * xi) * Math.Cosh(2 * eta)
                     + p.A2 * Math.Sin(4 * xi) * Math.Cosh(4 * eta)
                     + p.A3 * Math.Sin(6 * xi) * Math.Cosh(6 * eta)
                     + p.A4 * Math.Sin(8 * xi) * Math.Cosh(8 * eta)
                     + p.A5 * Math.Sin(10 * xi) * Math.Cosh(10 * eta)
                     + p.A6 * Math.Sin(12 * xi) * Math.Cosh(12 * eta);
        double eta2 = eta + p.A1 * Math.Cos(2 * xi) * Math.Sinh(2 * eta)
                     + p.A2 * Math.Cos(4 * xi) * Math.Sinh(4 * eta)
                     + p.A3 * Math.Cos(6 * xi) * Math.Sinh(6 * eta)
                     + p.A4 * Math.Cos(8 * xi) * Math.Sinh(8 * eta)
                     + p.A5 * Math.Cos(10 * xi) * Math.Sinh(10 * eta)
                     + p.A6 * Math.Cos(12 * xi) * Math.Sinh(12 * eta);

        // At the equator on the central meridian, xi and eta are 0, every series term vanishes,
        // and the result is exactly FalseEasting/FalseNorthing.
        easting = p.FalseEasting + p.K0 * p.ARect * eta2;
        northing = p.FalseNorthing + p.K0 * p.ARect * xi2;
    }

    /// <summary>Gauß-Krüger/UTM-Koordinaten → geodätische Breite/Länge
    /// (Umkehrung von <see cref="Forward"/>, die Reihen B1..B6 werden einmal
    /// direkt angewendet statt die Vorwärtsrechnung zu iterieren).</summary>
    public static void Reverse(in TmParams p, double easting, double northing, out double latRad, out double lonRad)
    {
        // Removes the false offsets and the K0·ARect scale applied in Forward, returning to the
        // dimensionless plane.
        double xi = (northing - p.FalseNorthing) / (p.K0 * p.ARect);
        double eta = (easting - p.FalseEasting) / (p.K0 * p.ARect);

        double xi2 = xi - p.B1 * Math.Sin(2 * xi) * Math.Cosh(2 * eta)
                         - p.B2 * Math.Sin(4 * xi) * Math.Cosh(4 * eta)
                         - p.B3 * Math.Sin(6 * xi) * Math.Cosh(6 * eta)
                         - p.B4 * Math.Sin(8 * xi) * Math.Cosh(8 * eta)
                         - p.B5 * Math.Sin(10 * xi) * Math.Cosh(10 * eta)
                         - p.B6 * Math.Sin(12 * xi) * Math.Cosh(12 * eta);
        double eta2 = eta - p.B1 * Math.Cos(2 * xi) * Math.Sinh(2 * eta)
                         - p.B2 * Math.Cos(4 * xi) * Math.Sinh(4 * eta)
                         - p.B3 * Math.Cos(6 * xi) * Math.Sinh(6 * eta)
                         - p.B4 * Math.Cos(8 * xi) * Math.Sinh(8 * eta)
                         - p.B5 * Math.Cos(10 * xi) * Math.Sinh(10 * eta)
                         - p.B6 * Math.Cos(12 * xi) * Math.Sinh(12 * eta);

        double sinXi = Math.Sin(xi2);
        double coshEta = Math.Cosh(eta2);
        // Rounding can push the ratio slightly past ±1, where Asin would return NaN.
        double chi = Math.Asin(Clamp(sinXi / coshEta, -1, 1));

        latRad = ConformalToGeodeticLatitude(chi, p.E);
        // The longitude is not normalized here, so it lies within π of Lambda0.
        lonRad = p.Lambda0 + Math.Atan2(Math.Sinh(eta2), Math.Cos(xi2));
    }

    /// <summary>Iterative Rückrechnung der konformen Breite in die geodätische Breite.</summary>
    public static double ConformalToGeodeticLatitude(double chi, double e)
    {
        // Fixed-point iteration starting at chi, at most 8 passes, stopping once a step is below
        // 1e-15 rad; the last value is returned even without convergence. With chi = 0 the first
        // pass gives 0 and stops.
        double phi = chi;
        double rhs = Atanh(Math.Sin(chi));
        for (int iter = 0; iter < 8; iter++)
        {
            double sinPhi = Math.Sin(phi);
            double arg = rhs + e * Atanh(e * sinPhi);
            double next = Math.Asin(Clamp(Math.Tanh(arg), -1, 1));
            double delta = next - phi;
            phi = next;
            if (delta is < 1e-15 and > -1e-15)
                break;
        }
        return phi;
    }

    /// <summary>
    /// Result lies in (-π, π]: 3π/2 becomes −π/2 and −π becomes π.
    /// </summary>
    public static double NormalizeLongitude(double lonRad)
    {
        while (lonRad > Math.PI) lonRad -= 2 * Math.PI;
        while (lonRad <= -Math.PI) lonRad += 2 * Math.PI;
        return lonRad;
    }

    /// <summary>
    /// At x = ±1 the logarithm gives ±infinity, which happens for latitudes of ±90°.
    /// </summary>
    public static double Atanh(double x) => 0.5 * Math.Log((1 + x) / (1 - x));
    public static double Asinh(double x) => Math.Log(x + Math.Sqrt(x * x + 1));
    /// <summary>
    /// A NaN fails both comparisons and is returned unchanged.
    /// </summary>
    public static double Clamp(double v, double lo, double hi) => v < lo ? lo : (v > hi ? hi : v);
}
