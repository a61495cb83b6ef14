namespace JalroLia.Core.Geodesy;

/// <summary>
/// Sieben-Parameter-Datumsübergang (Helmert) in der Position-Vector-Konvention (EPSG 9606):
/// Translationen in Metern, Rotationswinkel in Radiant, Maßstab als Faktor.
/// </summary>
public readonly struct HelmertParams
{
    public readonly double Dx;
    public readonly double Dy;
    public readonly double Dz;
    public readonly double Rx;
    public readonly double Ry;
    public readonly double Rz;
    public readonly double Scale;

    private HelmertParams(double dx, double dy, double dz, double rx, double ry, double rz, double scale)
    {
        Dx = dx;
        Dy = dy;
        Dz = dz;
        Rx = rx;
        Ry = ry;
        Rz = rz;
        Scale = scale;
    }

    internal double RotationSquared => Rx * Rx + Ry * Ry + Rz * Rz;

    /// <summary>Erzeugt die Helmert-Parameter aus den üblicherweise in Bogensekunden und ppm angegebenen Werten.</summary>
    public static HelmertParams FromArcSeconds(
        double dxM, double dyM, double dzM,
        double rxSec, double rySec, double rzSec,
        double scalePpm)
        => new(
            dx: dxM,
            dy: dyM,
            dz: dzM,
            rx: rxSec * (Math.PI / 648000.0),
            ry: rySec * (Math.PI / 648000.0),
            rz: rzSec * (Math.PI / 648000.0),
            scale: 1.0 + scalePpm * 1e-6);
}

/// <summary>
/// Benannter Satz von Umrechnungsparametern (Übergang DHDN → ETRS89) mit Herkunftsnachweis,
/// damit jedes Transformationsergebnis die verwendete Quelle nennen kann.
/// </summary>
public sealed record DatumShiftSet(
    string Id,
    string Name,
    string Description,
    HelmertParams Parameters)
{
    /// <summary>
    /// EPSG:1777 – bundesweiter Parametersatz, rund 1 m Genauigkeit.
    /// </summary>
    public static readonly DatumShiftSet Bundesweit = new(
        Id: "epsg1777",
        Name: "Deutschland bundesweit (EPSG:1777)",
        Description: "Bundesweit gebräuchlicher 7-Parameter-Satz. Genauigkeit rund 1 m.",
        Parameters: HelmertParams.FromArcSeconds(
            dxM: 598.1, dyM: 73.7, dzM: 418.2,
            rxSec: 0.202, rySec: 0.045, rzSec: -2.455,
            scalePpm: 6.7));

    /// <summary>
    /// EPSG:1776 – älterer Satz für die westdeutschen Bundesländer, rund 1–3 m.
    /// </summary>
    public static readonly DatumShiftSet West = new(
        Id: "epsg1776",
        Name: "Deutschland West (EPSG:1776)",
        Description: "Älterer 7-Parameter-Satz für die westdeutschen Bundesländer. Genauigkeit rund 1–3 m.",
        Parameters: HelmertParams.FromArcSeconds(
            dxM: 582, dyM: 105, dzM: 414,
            rxSec: 1.04, rySec: 0.35, rzSec: -3.08,
            scalePpm: 8.3));

    /// <summary>Gar kein Datumsübergang – Quelldaten liegen bereits im ETRS89-Datum.</summary>
    public static readonly DatumShiftSet Keiner = new(
        Id: "none",
        Name: "Kein Datumsübergang",
        Description: "Quelldaten liegen bereits im ETRS89-Datum – es wird nur umprojiziert.",
        Parameters: HelmertParams.FromArcSeconds(0, 0, 0, 0, 0, 0, 0));

    public static IReadOnlyList<DatumShiftSet> Alle { get; } = [Bundesweit, West, Keiner];

    /// <summary>Nachschlagen per Kurzbezeichnung. Unbekannte Bezeichnung fällt auf den bundesweiten Satz zurück.</summary>
    public static DatumShiftSet ById(string id)
        => Alle.FirstOrDefault(s => s.Id == id) ?? Bundesweit;
}
