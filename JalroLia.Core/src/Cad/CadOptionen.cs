using JalroLia.Core.Geodesy;

namespace JalroLia.Core.Cad;

/// <summary>Eingabedaten für den CAD-Workflow.</summary>
public sealed class CadOptionen
{
    /// <summary>Quelle (.dxf/.dwg).</summary>
    public required string QuellDatei { get; init; }
    /// <summary>Ausgabedatei (.dxf).</summary>
    public required string ZielDatei { get; init; }
    /// <summary>Erkanntes Quellsystem oder manuelle Vorgabe (null = automatisch).</summary>
    public Crs? Quelle { get; init; }
    /// <summary>Zielsystem (Standard: UTM-Zone 32).</summary>
    public Crs Ziel { get; init; } = CrsCatalog.Utm32;
    /// <summary>Datum-Übergangsmodell (Standard: bundesweit).</summary>
    public DatumShiftSet DatumUebergang { get; init; } = DatumShiftSet.Bundesweit;
    public Ntv2Grid? Gitter { get; init; }
    public bool GpuNutzen { get; init; } = true;
    /// <summary>Ausgabeformat.</summary>
    public AusgabeFormat Format { get; init; }
    /// <summary>Optionale Vorgabe der Bezugshöhe.</summary>
    public double? BezugsHoehe { get; init; }
    public bool SymboleNachdrehen { get; init; } = true;
}

/// <summary>Fortschrittsmeldung während der Verarbeitung (0–100 je Gesamtvorgang).</summary>
public sealed record CadFortschritt(string Schritt, int Prozent);
