// Stands in for the JALROLIA update server (GET update/latest), which cannot be had here.
// It answers from a folder (--ordner) holding version.txt and one installer file, and serves that file.
using System.Security.Cryptography;

namespace JalroLia.Stubs;

public static class Updateserver
{
    public static WebApplication Erstellen(string[] args)
    {
        var app = WebApplication.Create(args);
        string ordner = Path.GetFullPath(app.Configuration["ordner"] ?? throw new ArgumentException("--ordner fehlt"));
        string Installer() => Directory.GetFiles(ordner).Single(f => Path.GetFileName(f) != "version.txt");

        app.MapGet("/update/latest", (string? currentVersion, HttpRequest anfrage) =>
        {
            var neueste = Version.Parse(File.ReadAllText(Path.Combine(ordner, "version.txt")).Trim());
            if (Version.TryParse(currentVersion, out var installiert) && installiert >= neueste)
                return Results.Ok(new { updateAvailable = false, version = neueste.ToString() });

            string datei = Installer();
            using var inhalt = File.OpenRead(datei);
            return Results.Ok(new
            {
                updateAvailable = true,
                version = neueste.ToString(),
                downloadUrl = $"{anfrage.Scheme}://{anfrage.Host}{anfrage.PathBase}/update/download",
                sha256 = Convert.ToHexString(SHA256.HashData(inhalt)),
                notes = (string?)null,
            });
        });
        app.MapGet("/update/download", () => Results.File(Installer(), "application/octet-stream"));
        return app;
    }
}
