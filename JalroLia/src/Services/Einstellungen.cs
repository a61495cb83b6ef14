/*
 * Keeps user choices between runs as indented JSON in the local application data folder; Laden
 * returns the stored instance or defaults, and Speichern writes the current one back; both swallow
 * every exception.
 */
using System.IO;
using System.Text.Json;

namespace JalroLia.Services;

/// <summary>Speichert benutzerdefinierte Auswahl (Systeme, Datengitter, GPU) zwischen Programmstarts.</summary>
public sealed class Einstellungen
{
    public string ZielSystemId { get; set; } = "utm32";
    public string QuellSystemId { get; set; } = "";
    public string DatumSatzId { get; set; } = "epsg1777";
    public string GitterDatei { get; set; } = "";
    public bool GpuNutzen { get; set; } = true;
    public bool SymboleNachdrehen { get; set; } = true;
    public string AusgabeOrdner { get; set; } = "";
    public string ZuletztGeoeffneterOrdner { get; set; } = "";
    public bool DunklesDesign { get; set; }

    /// <summary>
    /// Resolves to a JALROLIA subfolder under local application data, so settings are per user.
    /// </summary>
    private static string DateiPfad => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JALROLIA", "einstellungen.json");

    public static Einstellungen Laden()
    {
        try
        {
            if (File.Exists(DateiPfad))
            {
                var eingelesen = JsonSerializer.Deserialize<Einstellungen>(File.ReadAllText(DateiPfad));
                // A file containing the JSON literal null deserializes to null and falls through
                // to defaults.
                if (eingelesen != null) return eingelesen;
            }
        }
        catch { /* beschädigte Datei – Standardwerte verwenden */ }
        return new Einstellungen();
    }

    public void Speichern()
    {
        try
        {
            // The folder is created first because WriteAllText fails when the directory is
            // missing.
            Directory.CreateDirectory(Path.GetDirectoryName(DateiPfad)!);
            File.WriteAllText(DateiPfad, JsonSerializer.Serialize(this, new JsonSerializerOptions { WriteIndented = true }));
        }
        catch { /* Einstellungen sind nicht kritisch */ }
    }
}
