using System.Security.Cryptography;
using JalroLia.Services;
using JalroLia.Stubs;
using Xunit;

namespace JalroLia.Tests;

public class UpdateUndEinstellungenTests
{
    [Fact]
    public async Task Neuere_Fassung_wird_angeboten_geprueft_geladen_und_eine_veraenderte_verworfen()
    {
        var ordner = Directory.CreateTempSubdirectory("jalrolia-update-").FullName;
        string installer = Path.Combine(ordner, "JALROLIA-Setup.exe");
        File.WriteAllBytes(installer, RandomNumberGenerator.GetBytes(200_000));
        File.WriteAllText(Path.Combine(ordner, "version.txt"), UpdateCheckService.GetCurrentVersion());
        await using var server = Updateserver.Erstellen(["--urls", "http://127.0.0.1:0", "--ordner", ordner]);
        await server.StartAsync();
        Environment.SetEnvironmentVariable("JALROLIA_UPDATESERVER", server.Urls.First());
        try
        {
            var gleich = await UpdateCheckService.PruefeAsync();
            File.WriteAllText(Path.Combine(ordner, "version.txt"), "99.0.0");
            var neu = await UpdateCheckService.PruefeAsync();

            Assert.False(gleich!.UpdateAvailable);
            Assert.True(neu!.UpdateAvailable);
            Assert.Equal("99.0.0", neu.Version);

            string? geladen = await UpdateCheckService.HerunterladenAsync(neu);
            Assert.Equal(File.ReadAllBytes(installer), File.ReadAllBytes(geladen!));

            File.WriteAllBytes(installer, RandomNumberGenerator.GetBytes(200_000));
            Assert.Null(await UpdateCheckService.HerunterladenAsync(neu));
            Assert.False(File.Exists(geladen));
        }
        finally
        {
            Environment.SetEnvironmentVariable("JALROLIA_UPDATESERVER", null);
        }
    }

    [Fact]
    public void Einstellungen_ueberstehen_Speichern_und_Laden()
    {
        var einstellungen = new Einstellungen { ZielSystemId = "gk4", GitterDatei = "/daten/beta2007.gsb", GpuNutzen = false, DunklesDesign = true };

        einstellungen.Speichern();
        var geladen = Einstellungen.Laden();

        Assert.Equal(("gk4", "/daten/beta2007.gsb", false, true),
            (geladen.ZielSystemId, geladen.GitterDatei, geladen.GpuNutzen, geladen.DunklesDesign));
    }
}
