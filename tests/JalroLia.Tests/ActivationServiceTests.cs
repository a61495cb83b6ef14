/*
 * Tests the activation service against a local stub license server or an unreachable address,
 * picking the server through the JALROLIA_LIZENZSERVER environment variable. Each test resets the
 * variable afterwards. The offline checks expect no activation file to be present.
 */
using JalroLia.Lizenz;
using JalroLia.Services;
using JalroLia.Stubs;
using Xunit;

namespace JalroLia.Tests;

public class ActivationServiceTests
{
    private static async Task<T> MitLizenzserver<T>(Func<Task<T>> aufruf)
    {
        // Port 0 lets the system pick a free port, and the real address is read back from Urls
        // once the server has started.
        await using var server = Lizenzserver.Erstellen(["--urls", "http://127.0.0.1:0"]);
        await server.StartAsync();
        Environment.SetEnvironmentVariable("JALROLIA_LIZENZSERVER", server.Urls.First());
        // The call runs while the variable points at the stub. The variable is cleared even if the
        // call throws, and the server is disposed on leaving.
        try { return await aufruf(); }
        finally { Environment.SetEnvironmentVariable("JALROLIA_LIZENZSERVER", null); }
    }

    [Fact]
    public async Task Aktivierung_wird_vom_Lizenzserver_abgewiesen()
    {
        var ergebnis = await MitLizenzserver(() => ActivationService.ActivateAsync("ABCDE-FGHJK-LMNPQ", "Muster GmbH"));

        Assert.False(ergebnis.Success);
        Assert.Contains("nicht gefunden", ergebnis.ErrorMessage);
        // A rejected activation leaves nothing stored that could be loaded and checked.
        Assert.Null(ActivationService.LadeUndPruefe(out _));
    }

    [Fact]
    public async Task Ohne_erreichbaren_Server_meldet_die_Aktivierung_keine_Verbindung()
    {
        // Nothing is expected to accept connections on port 9 of the loopback address, so both
        // calls fail to connect.
        Environment.SetEnvironmentVariable("JALROLIA_LIZENZSERVER", "http://127.0.0.1:9");
        try
        {
            var ergebnis = await ActivationService.ActivateAsync("ABCDEFGHJKLMNPQ", "Muster GmbH");
            var pruefung = await ActivationService.VerifyAsync(new ActivationRecord("ABCDEFGHJKLMNPQ", "Muster GmbH", "X", ""));

            Assert.StartsWith("Keine Verbindung", ergebnis.ErrorMessage);
            Assert.Equal(VerifyStatus.Unreachable, pruefung.Status);
        }
        finally
        {
            Environment.SetEnvironmentVariable("JALROLIA_LIZENZSERVER", null);
        }
    }

    [Fact]
    public async Task Abgewiesene_Pruefung_ist_ungueltig_mit_Grund_und_Klartext()
    {
        // The record carries this machine's id, so the stub's reason not_found and its translated
        // text are what get checked.
        var eintrag = new ActivationRecord("ABCDEFGHJKLMNPQ", "Muster GmbH", ActivationService.GetMachineId(), "");

        var ergebnis = await MitLizenzserver(() => ActivationService.VerifyAsync(eintrag));

        Assert.Equal(VerifyStatus.Invalid, ergebnis.Status);
        Assert.Equal("not_found", ergebnis.Reason);
        Assert.Equal("Der Lizenzschlüssel wurde nicht gefunden.", ActivationService.TranslateInvalidReason(ergebnis.Reason!));
    }

    [Fact]
    public void Ohne_Aktivierungsdatei_gibt_es_keine_Lizenz_und_keine_Warnung()
    {
        // With no activation file, the loaded content is null and the status reads Unlesbar.
        Assert.Null(ActivationService.LadeUndPruefe(out Tokenstatus status));
        Assert.Equal(Tokenstatus.Unlesbar, status);
        Assert.False(ActivationService.IsActivated());
    }
}
