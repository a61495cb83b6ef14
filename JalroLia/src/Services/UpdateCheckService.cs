using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography;

namespace JalroLia.Services;

/// <summary>Antwort von <c>GET update/latest</c>.</summary>
public record UpdateInfo(bool UpdateAvailable, string? Version, string? DownloadUrl, string? Sha256, string? Notes);

/// <summary>
/// Prüft gegen <c>GET /update/latest</c>, ob eine neuere Version verfügbar ist,
/// und kann den Installer herunterladen und gegen den veröffentlichten SHA-256 verifizieren.
/// </summary>
public static class UpdateCheckService
{
    /// <summary>Die Umgebungsvariable JALROLIA_UPDATESERVER kann auf einen anderen Server zeigen.</summary>
    private static string ServerBasisUrl => Environment.GetEnvironmentVariable("JALROLIA_UPDATESERVER") ?? "https://lizenz-server.example/jalrolia";

    private static readonly HttpClient Http = new() { Timeout = TimeSpan.FromSeconds(10) };

    /// <summary>Die in den Assemblydaten hinterlegte Programmversion (ohne Revision).</summary>
    public static string GetCurrentVersion()
    {
        var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        return version is null ? "1.0.0" : $"{version.Major}.{version.Minor}.{version.Build}";
    }

    /// <summary>Fragt den Server nach der neuesten Version. <c>null</c>, wenn der Server nicht antwortet.</summary>
    public static async Task<UpdateInfo?> PruefeAsync()
    {
        try
        {
            var url = $"{ServerBasisUrl.TrimEnd('/')}/update/latest?currentVersion={Uri.EscapeDataString(GetCurrentVersion())}";
            return await Http.GetFromJsonAsync<UpdateInfo>(url);
        }
        catch
        {
            return null; // still scheitern: ohne verfügbaren Server wird einfach kein Update angeboten
        }
    }

    /// <summary>
    /// Lädt den Installer aus <see cref="UpdateInfo.DownloadUrl"/> ins Temp-Verzeichnis und meldet den Fortschritt
    /// über <paramref name="fortschritt"/> (0–100). Vergleicht den mitgelieferten SHA-256 aus
    /// <see cref="UpdateInfo.Sha256"/> mit der lokalen Datei – bei Abweichung wird die Datei gelöscht und
    /// <c>null</c> zurückgegeben.
    /// </summary>
    public static async Task<string?> HerunterladenAsync(UpdateInfo info, IProgress<int>? fortschritt = null)
    {
        if (string.IsNullOrWhiteSpace(info.DownloadUrl) || string.IsNullOrWhiteSpace(info.Sha256)) return null;

        var ziel = Path.Combine(Path.GetTempPath(), $"JALROLIA-Setup-{info.Version}.exe");
        try
        {
            using var antwort = await Http.GetAsync(info.DownloadUrl, HttpCompletionOption.ResponseHeadersRead);
            antwort.EnsureSuccessStatusCode();
            var gesamt = antwort.Content.Headers.ContentLength;
            {
                await using var quelle = await antwort.Content.ReadAsStreamAsync();
                await using var datei = File.Create(ziel);
                var puffer = new byte[81920];
                long gelesen = 0;
                int n;
                while ((n = await quelle.ReadAsync(puffer)) > 0)
                {
                    await datei.WriteAsync(puffer.AsMemory(0, n));
                    gelesen += n;
                    if (gesamt is > 0)
                        fortschritt?.Report((int)(100 * gelesen / gesamt.Value));
                }
            }

            bool stimmtUeberein;
            {
                await using var geprueft = File.OpenRead(ziel);
                var sha256 = Convert.ToHexString(await SHA256.HashDataAsync(geprueft));
                stimmtUeberein = sha256.Equals(info.Sha256.Trim(), StringComparison.OrdinalIgnoreCase);
            }
            if (!stimmtUeberein)
            {
                File.Delete(ziel);
                return null; // Manipuliert oder beschädigt: nicht ausführen
            }

            return ziel;
        }
        catch
        {
            try { if (File.Exists(ziel)) File.Delete(ziel); } catch { /* schlägt ohne Schreibzugriff fehl, egal */ }
            return null;
        }
    }
}
