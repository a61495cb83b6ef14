/*
 * Seals license content into a compact token and checks it again on the device. Erzeugen joins the
 * fields with Zusammensetzen into pipe-separated text, signs its UTF-8 bytes with ECDSA over
 * SHA-256, and joins content and signature Base64Url-encoded with a dot. Pruefen reverses this: it
 * verifies the signature before TryZerlegen parses the fields, then compares product and device
 * and checks expiry. OfflineStatus grades already checked content against a last-seen time with a
 * grace period, NurLesen parses without verifying, and Klartext turns a status into a user
 * message.
 */
using System.Security.Cryptography;
using System.Text;

namespace JalroLia.Lizenz;

/// <summary>
/// Der gesiegelte Lizenznachweis.
///
/// Format: Base64Url(Inhalt) + "." + Base64Url(Signatur), Signatur über die
/// UTF-8-Bytes des Inhalts (ECDSA + SHA-256).
/// Inhalt:  "v1" | Schlüssel | GeräteId | Produkt | Art | AktiviertAm(ISO, UTC) | LaeuftAbAm(ISO, UTC)
/// </summary>
public static class Lizenztoken
{
    private const string Formatkennung = "v1";
    /// <summary>
    /// Days after LaeuftAbAm during which OfflineStatus still answers Nachfrist; the same number
    /// appears in the Klartext message.
    /// </summary>
    public const int NachfristTage = 3;

    /// <summary>
    /// Erzeugt den Lizenznachweis mit dem privaten Schlüssel.
    /// </summary>
    public static string Erzeugen(Lizenzinhalt inhalt, ECDsa privaterSchluessel)
    {
        // The signature covers exactly these bytes, so Pruefen verifies the decoded bytes as they
        // are, before turning them into text.
        byte[] dateninhalt = Encoding.UTF8.GetBytes(Zusammensetzen(inhalt));
        byte[] signatur = privaterSchluessel.SignData(dateninhalt, HashAlgorithmName.SHA256);
        return Base64UrlKodieren(dateninhalt) + "." + Base64UrlKodieren(signatur);
    }

    /// <summary>
    /// Prüft den Lizenznachweis und ordnet ihn einer <see cref="Tokenstatus"/> zu.
    /// </summary>
    public static Tokenstatus Pruefen(string token, ECDsa oeffentlicherSchluessel,
        string erwartetesGeraet, string erwartetesProdukt,
        out Lizenzinhalt? inhalt)
    {
        // For Unlesbar and SignaturFalsch the out value stays null; from PasstNicht onward it
        // carries the parsed content, so a caller can still show it when device, product or expiry
        // do not fit.
        inhalt = null;

        if (string.IsNullOrWhiteSpace(token))
        {
            return Tokenstatus.Unlesbar;
        }

        string[] teile = token.Split('.');
        // Base64Url output contains no dots, so a token with no dot or with several dots cannot be
        // a valid token.
        if (teile.Length != 2)
        {
            return Tokenstatus.Unlesbar;
        }

        byte[] dateninhalt;
        byte[] signatur;
        // Invalid characters or an impossible length make Convert.FromBase64String throw, which is
        // reported as Unlesbar.
        try
        {
            dateninhalt = Base64UrlDekodieren(teile[0]);
            signatur = Base64UrlDekodieren(teile[1]);
        }
        catch
        {
            return Tokenstatus.Unlesbar;
        }

        // Signatur zuerst. Nur ein unterschriebener Nachweis wird über den Inhalt überhaupt verstanden.
        if (!oeffentlicherSchluessel.VerifyData(dateninhalt, signatur, HashAlgorithmName.SHA256))
        {
            return Tokenstatus.SignaturFalsch;
        }

        if (!TryZerlegen(Encoding.UTF8.GetString(dateninhalt), out Lizenzinhalt? zerlegt) || zerlegt is null)
        {
            return Tokenstatus.Unlesbar;
        }

        inhalt = zerlegt;

        // Both comparisons are ordinal, so a difference in case alone already counts as a
        // mismatch; product is checked before device, and both give PasstNicht.
        if (!string.Equals(zerlegt.Produkt, erwartetesProdukt, StringComparison.Ordinal))
        {
            return Tokenstatus.PasstNicht;
        }
        if (!string.Equals(zerlegt.GeraeteId, erwartetesGeraet, StringComparison.Ordinal))
        {
            return Tokenstatus.PasstNicht;
        }

        // This check uses the current UTC clock with no grace period; the grace period exists only
        // in OfflineStatus.
        return zerlegt.IstAbgelaufen() ? Tokenstatus.Abgelaufen : Tokenstatus.Gueltig;
    }

    /// <summary>
    /// Einordnung eines geprüften Nachweises bei Internet-Verlust - mit Nachfrist.
    /// </summary>
    public static Tokenstatus OfflineStatus(Lizenzinhalt inhalt, DateTime zuletztGesehenUtc, DateTime? jetztUtc = null)
    {
        DateTime jetzt = jetztUtc ?? DateTime.UtcNow;

        // Eine Uhr, die mehr als 26 Stunden hinter dem letzten bekannten Zeitpunkt liegt, ist verdächtig.
        if (zuletztGesehenUtc - jetzt > TimeSpan.FromHours(26))
        {
            return Tokenstatus.UhrZurueckgestellt;
        }
        // The later of the two times counts, so a clock set back by less than 26 hours cannot
        // extend the license: last seen at 12:00 with the clock at 08:00 the same day still judges
        // by 12:00.
        DateTime massgebend = zuletztGesehenUtc > jetzt ? zuletztGesehenUtc : jetzt;

        if (massgebend <= inhalt.LaeuftAbAm)
        {
            return Tokenstatus.Gueltig;
        }
        // The bound is inclusive: with expiry at midnight, exactly three days later is still
        // Nachfrist, one second more gives Abgelaufen.
        if (massgebend <= inhalt.LaeuftAbAm.AddDays(NachfristTage))
        {
            return Tokenstatus.Nachfrist;
        }
        return Tokenstatus.Abgelaufen;
    }

    /// <summary>
    /// Liest den Inhalt zur Anzeige, ohne ihn als gültig auszugeben.
    /// </summary>
    public static bool NurLesen(string token, out Lizenzinhalt? inhalt)
    {
        inhalt = null;
        if (string.IsNullOrWhiteSpace(token))
        {
            return false;
        }
        string[] teile = token.Split('.');
        if (teile.Length != 2)
        {
            return false;
        }
        try
        {
            // No signature check happens here, so a true result only means the content is
            // readable, not that it is genuine.
            return TryZerlegen(Encoding.UTF8.GetString(Base64UrlDekodieren(teile[0])), out inhalt);
        }
        catch
        {
            return false;
        }
    }

    public static string Klartext(Tokenstatus status) => status switch
    {
        Tokenstatus.Gueltig => "Die Lizenz ist gültig.",
        Tokenstatus.Abgelaufen => "Die Lizenz ist abgelaufen.",
        Tokenstatus.Nachfrist => $"Die Lizenz ist abgelaufen - das Programm läuft nur noch in der " +
                                $"Nachfrist von {NachfristTage} Tagen.",
        Tokenstatus.UhrZurueckgestellt => "Die Rechneruhr wurde zurückgestellt - die Lizenz kann so nicht " +
                                          "geprüft werden. Bitte Uhrzeit korrigieren oder mit Internetverbindung starten.",
        Tokenstatus.SignaturFalsch => "Der Lizenznachweis stammt nicht von Falkenbach-Software.",
        Tokenstatus.PasstNicht => "Der Lizenznachweis gehört zu einem anderen Gerät.",
        _ => "Der Lizenznachweis ist unbrauchbar.",
    };

    /// <summary>
    /// The round-trip format "O" of a UTC value ends in Z, which lets TryZerlegen restore the UTC
    /// kind through RoundtripKind.
    /// </summary>
    private static string Zusammensetzen(Lizenzinhalt i) =>
        string.Join('|', Formatkennung, i.Schluessel, i.GeraeteId, i.Produkt, i.Art,
            i.AktiviertAm.ToUniversalTime().ToString("O"),
            i.LaeuftAbAm.ToUniversalTime().ToString("O"));

    private static bool TryZerlegen(string text, out Lizenzinhalt? inhalt)
    {
        inhalt = null;
        string[] teile = text.Split('|');
        // Expects the format marker plus six fields; any other marker is rejected.
        if (teile.Length != 7 || teile[0] != Formatkennung)
        {
            return false;
        }
        if (!DateTime.TryParse(teile[5], null, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime aktiviertAm))
        {
            return false;
        }
        if (!DateTime.TryParse(teile[6], null, System.Globalization.DateTimeStyles.RoundtripKind, out DateTime laeuftAbAm))
        {
            return false;
        }

        inhalt = new Lizenzinhalt(teile[1], teile[2], teile[3], teile[4],
            aktiviertAm.ToUniversalTime(), laeuftAbAm.ToUniversalTime());
        return true;
    }

    private static string Base64UrlKodieren(byte[] daten) =>
        Convert.ToBase64String(daten).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    private static byte[] Base64UrlDekodieren(string text)
    {
        string s = text.Replace('-', '+').Replace('_', '/');
        int rest = s.Length % 4;
        if (rest != 0)
        {
            // Restores the padding that encoding removed: a remainder of 2 adds two '=' and a
            // remainder of 3 adds one, while a remainder of 1 cannot be valid Base64, so the
            // decode that follows throws.
            s = s.PadRight(s.Length + (4 - rest) % 4, '=');
        }
        return Convert.FromBase64String(s);
    }
}
