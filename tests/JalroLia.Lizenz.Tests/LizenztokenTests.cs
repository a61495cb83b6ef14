/*
 * Checks license tokens signed with ECDSA P-256. It covers creating and verifying them; rejecting
 * wrong keys, devices, products and unreadable text; expiry; the offline status with its grace
 * period and clock checks; and reading a token's content without judging it. One static key pair
 * issues tokens in all tests, and foreign keys are created per test.
 */
using System.Security.Cryptography;
using System.Text;
using JalroLia.Lizenz;
using Xunit;

namespace JalroLia.Lizenz.Tests;

public class LizenztokenTests
{
    private static readonly ECDsa Schluessel = ECDsa.Create(ECCurve.NamedCurves.nistP256);

    /// <summary>
    /// The content is fixed except for the expiry, which each test sets.
    /// </summary>
    private static Lizenzinhalt Inhalt(DateTime laeuftAb) =>
        new("ABCD-EFGH-JKLM-NPQR", "GERAET-1", "JALROLIA", "Jahreslizenz",
            new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc), laeuftAb);

    /// <summary>
    /// Discards the content Pruefen reads out, for tests that only check the status.
    /// </summary>
    private static Tokenstatus Pruefe(string token, ECDsa schluessel, string geraet, string produkt) =>
        Lizenztoken.Pruefen(token, schluessel, geraet, produkt, out _);

    [Fact]
    public void Erzeugter_Nachweis_ist_gueltig_und_traegt_seinen_Inhalt()
    {
        Lizenzinhalt inhalt = Inhalt(DateTime.UtcNow.AddDays(30));
        string token = Lizenztoken.Erzeugen(inhalt, Schluessel);

        Assert.Equal(Tokenstatus.Gueltig,
            Lizenztoken.Pruefen(token, Schluessel, "GERAET-1", "JALROLIA", out Lizenzinhalt? gelesen));
        Assert.Equal(inhalt, gelesen);
    }

    [Fact]
    public void Fremde_Signatur_und_fremdes_Geraet_oder_Produkt_werden_abgewiesen()
    {
        string token = Lizenztoken.Erzeugen(Inhalt(DateTime.UtcNow.AddDays(30)), Schluessel);
        using ECDsa fremd = ECDsa.Create(ECCurve.NamedCurves.nistP256);

        // A token from our key checked with a foreign key, and a foreign-signed token checked with
        // ours, both fail on the signature.
        Assert.Equal(Tokenstatus.SignaturFalsch, Pruefe(token, fremd, "GERAET-1", "JALROLIA"));
        Assert.Equal(Tokenstatus.SignaturFalsch,
            Pruefe(Lizenztoken.Erzeugen(Inhalt(DateTime.UtcNow.AddDays(30)), fremd), Schluessel, "GERAET-1", "JALROLIA"));
        // A correctly signed token for another device or product yields PasstNicht rather than a
        // signature error.
        Assert.Equal(Tokenstatus.PasstNicht, Pruefe(token, Schluessel, "GERAET-2", "JALROLIA"));
        Assert.Equal(Tokenstatus.PasstNicht, Pruefe(token, Schluessel, "GERAET-1", "ANDERES"));
    }

    [Theory]
    [InlineData("")]
    [InlineData("nurEinTeil")]
    [InlineData("%%%.###")]
    public void Leerer_oder_kaputter_Nachweis_ist_unlesbar(string token)
    {
        // Empty text, a single part, and characters outside base64 all read as Unlesbar, and
        // NurLesen refuses them too.
        Assert.Equal(Tokenstatus.Unlesbar, Pruefe(token, Schluessel, "GERAET-1", "JALROLIA"));
        Assert.False(Lizenztoken.NurLesen(token, out _));
    }

    [Fact]
    public void Signierter_Inhalt_im_falschen_Format_ist_unlesbar()
    {
        // Builds a token by hand: base64url payload, a dot, then the base64url signature, with
        // padding trimmed and + and / replaced. The signature is valid, so Unlesbar here comes
        // from the unknown payload format.
        byte[] daten = Encoding.UTF8.GetBytes("v2|irgendwas");
        string token = Convert.ToBase64String(daten).TrimEnd('=') + "." +
                       Convert.ToBase64String(Schluessel.SignData(daten, HashAlgorithmName.SHA256)).TrimEnd('=');
        Assert.Equal(Tokenstatus.Unlesbar,
            Pruefe(token.Replace('+', '-').Replace('/', '_'), Schluessel, "GERAET-1", "JALROLIA"));
    }

    [Fact]
    public void Nachweis_nach_Ablauf_ist_abgelaufen()
    {
        string token = Lizenztoken.Erzeugen(Inhalt(DateTime.UtcNow.AddMinutes(-1)), Schluessel);
        Assert.Equal(Tokenstatus.Abgelaufen, Pruefe(token, Schluessel, "GERAET-1", "JALROLIA"));
    }

    [Fact]
    public void OfflineStatus_kennt_Laufzeit_Nachfrist_Ablauf_und_zurueckgestellte_Uhr()
    {
        DateTime ablauf = new(2026, 6, 1, 12, 0, 0, DateTimeKind.Utc);
        Lizenzinhalt inhalt = Inhalt(ablauf);

        // The second argument is the last time seen and the third the current time. One day before
        // expiry is valid, two days after is in the grace period, and three days and a minute
        // after is expired.
        Assert.Equal(Tokenstatus.Gueltig, Lizenztoken.OfflineStatus(inhalt, ablauf.AddDays(-5), ablauf.AddDays(-1)));
        Assert.Equal(Tokenstatus.Nachfrist, Lizenztoken.OfflineStatus(inhalt, ablauf, ablauf.AddDays(2)));
        Assert.Equal(Tokenstatus.Abgelaufen, Lizenztoken.OfflineStatus(inhalt, ablauf, ablauf.AddDays(3).AddMinutes(1)));
        // Der zuletzt gesehene Zeitpunkt zählt, wenn die Uhr nur wenig zurückliegt.
        Assert.Equal(Tokenstatus.Nachfrist, Lizenztoken.OfflineStatus(inhalt, ablauf.AddDays(1), ablauf.AddDays(1).AddHours(-25)));
        // In the case above, now lies 25 hours behind the last time seen, one hour before expiry.
        // The status is still Nachfrist because it is judged from the last time seen. A clock 27
        // hours back is reported as set back.
        Assert.Equal(Tokenstatus.UhrZurueckgestellt,
            Lizenztoken.OfflineStatus(inhalt, ablauf.AddDays(-1), ablauf.AddDays(-1).AddHours(-27)));
    }

    [Fact]
    public void NurLesen_liest_den_Inhalt_ohne_ihn_zu_beurteilen()
    {
        using ECDsa fremd = ECDsa.Create(ECCurve.NamedCurves.nistP256);
        // Content that expired 100 days ago and is signed by a foreign key is still read back in
        // full.
        Lizenzinhalt inhalt = Inhalt(DateTime.UtcNow.AddDays(-100));
        string token = Lizenztoken.Erzeugen(inhalt, fremd);

        Assert.True(Lizenztoken.NurLesen(token, out Lizenzinhalt? gelesen));
        Assert.Equal(inhalt, gelesen);
    }
}
