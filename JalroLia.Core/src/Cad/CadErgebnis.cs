using JalroLia.Core.Geodesy;

namespace JalroLia.Core.Cad;

/// <summary>Zusammenfassung einer abgeschlossenen CAD-Umrechnung.</summary>
public sealed class CadErgebnis
{
    public required bool Erfolg { get; init; }
    public string? Fehler { get; init; }

    public required string QuellDatei { get; init; }
    public string? ZielDatei { get; init; }
    public Crs? ErkanntesQuellsystem { get; init; }
    public Crs Zielsystem { get; init; }
    public DatumMethode DatumMethode { get; init; }
    /// <summary>Bezeichnung des tatsächlich angewendeten Datum-Übergangs für Meldungen und Statistik.</summary>
    public string? DatumBezeichnung { get; init; }
    public int Entitaeten { get; init; }
    public int Punkte { get; init; }
    public int Bemassungen { get; init; }
    /// <summary>Anzahl der umgerechneten Bemaßungsblöcke.</summary>
    public int BemassungsbloeckeUmgerechnet { get; init; }

    /// <summary>Welches Rechenwerk tatsächlich benutzt wurde.</summary>
    public string? Rechenwerk { get; init; }
    /// <summary>True, wenn wirklich auf der Grafikkarte gerechnet wurde.</summary>
    public bool AufGpuGerechnet { get; init; }
    /// <summary>Größter festgestellter Restfehler je Koordinate, in Metern.</summary>
    public double Restfehler { get; init; }

    public LocalFrame? MitteRahmen { get; init; }

    /// <summary>Verwendete Bezugshöhe.</summary>
    public double VerwendeteBezugsHoehe { get; init; }

    public double DauerSekunden { get; init; }

    /// <summary>Ausdehnung vor / nach der Umrechnung (xmin, ymin, xmax, ymax).</summary>
    public (double xmin, double ymin, double xmax, double ymax) AusdehnungVorher { get; init; }
    public (double xmin, double ymin, double xmax, double ymax) AusdehnungNachher { get; init; }

    public List<string> Hinweise { get; } = new();
}
