/*
 * Keeps a machine-bound license activation as JSON in a per-user encrypted file and checks it on
 * load and online. ActivateAsync sends the normalized key, company name and hashed machine ID to
 * the server. It checks the returned token with the embedded ECDSA public key through
 * Lizenztoken.Pruefen, and only a Gueltig token is written to disk. RohLaden decrypts and checks
 * the stored token. LadeUndPruefe then recomputes the status against the stored last-seen time and
 * writes a newer time back only when the clock has moved forward. VerifyAsync repeats the check
 * online and stores a replacement token only if it passes the same check.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using JalroLia.Lizenz;

namespace JalroLia.Services;

/// <summary>
/// Stored as JSON inside the encrypted file. If LicenseToken or ZuletztGesehenUtc is missing from
/// the JSON, it deserializes to its default empty string, and AnkerLesen turns an empty
/// ZuletztGesehenUtc into DateTime.MinValue.
/// </summary>
public record ActivationRecord(string Key, string CompanyName, string MachineId, string ActivatedAtUtc, string LicenseToken = "", string ZuletztGesehenUtc = "");

public static class ActivationService
{
    /// <summary>Die Umgebungsvariable JALROLIA_LIZENZSERVER kann auf einen anderen Server zeigen.</summary>
    public static string ServerBaseUrl => Environment.GetEnvironmentVariable("JALROLIA_LIZENZSERVER") ?? "https://lizenz.example/jalrolia";
    /// <summary>
    /// Every Lizenztoken.Pruefen call in this class is given this value together with a machine ID.
    /// </summary>
    public const string Produkt = "SELSAVIO-UTM";

    // Der öffentliche Schlüssel, mit dem die Nachweise geprüft werden.

    private const string OeffentlicherSchluesselPem =
        "-----BEGIN PUBLIC KEY-----\r\nMFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEXPRBqGuti6a30UToG1nM9UJUNkbT\r\nVcpzyAB9QR3m3d5wsfpkDsZvEjobosbSV+RbB+C/a6ouCxsTw68/eAdNvg==\r\n-----END PUBLIC KEY-----";

    /// <summary>
    /// Each call returns a new ECDsa instance, and every caller here releases it with using.
    /// </summary>
    private static ECDsa OeffentlicherSchluessel()
    {
        var e = ECDsa.Create();
        e.ImportFromPem(OeffentlicherSchluesselPem);
        return e;
    }
    /// <summary>
    /// The file is encrypted with DataProtectionScope.CurrentUser, so a copy taken to another
    /// Windows account fails to decrypt and reads as Unlesbar.
    /// </summary>
    private static readonly string ActivationFilePath = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SELSAVIO-UTM", "activation.dat");

    /// <summary>
    /// Shared by both requests. VerifyAsync adds its own 5 second cancellation, which takes effect
    /// before this 15 second timeout.
    /// </summary>
    private static readonly HttpClient Http = new()
    {
        Timeout = TimeSpan.FromSeconds(15)
    };

    /// <summary>
    /// Reads the registry MachineGuid and hashes it with SHA-256. The 64 uppercase hex characters
    /// are cut to the first 32, which is 16 of the 32 hash bytes.
    /// </summary>
    public static string GetMachineId()
    {
        string raw;
        try
        {
            using var key = Microsoft.Win32.Registry.LocalMachine
                .OpenSubKey(@"SOFTWARE\Microsoft\Cryptography");
            // A missing key, a missing value or a non-string value falls back to the machine name,
            // as does an exception in the catch.
            raw = key?.GetValue("MachineGuid") as string ?? Environment.MachineName;
        }
        catch
        {
            raw = Environment.MachineName;
        }

        var bytes = System.Security.Cryptography.SHA256.HashData(Encoding.UTF8.GetBytes(raw));
        return Convert.ToHexString(bytes)[..32];
    }

    /// <summary>
    /// Die lokale Datei gilt nur, wenn ihr Nachweis stimmt.
    /// </summary>
    public static ActivationRecord? LoadLocalActivation() => LadeUndPruefe(out _);

    /// <summary>
    /// Der gemerkte Nachweis wird mit dem mitgelieferten Schlüssel geprüft. Fehlt er, ist er fremd,
    /// an ein anderes Gerät gebunden oder nicht mehr gültig, zählt die Datei als keine Freischaltung.
    /// Geprüft wird auch gegen eine zurückgestellte Uhr, gemerkt wird der höchste je gesehene Zeitpunkt.
    /// </summary>
    public static ActivationRecord? LadeUndPruefe(out Tokenstatus status)
    {
        // RohLaden returns the record even when the token is invalid, and status says why. Null
        // means the file is absent or unreadable.
        var eintrag = RohLaden(out status, out var inhalt);
        if (eintrag is null) return null;

        // Only these two statuses are re-evaluated with the anchor. Any other status skips this
        // block and is rejected at the final check.
        if ((status == Tokenstatus.Gueltig || status == Tokenstatus.Abgelaufen) && inhalt is not null)
        {
            var merker    = AnkerLesen(eintrag);
            // The status from the plain signature check is replaced by one computed from the token
            // content and the stored anchor.
            status        = Lizenztoken.OfflineStatus(inhalt, merker);
            if (status == Tokenstatus.Gueltig || status == Tokenstatus.Nachfrist)
            {
                // Der Anker darf nur wachsen.
                var jetzt = DateTime.UtcNow;
                // If the clock has been set back, jetzt is not later than merker, so nothing is
                // written and the stored time does not move backwards.
                if (jetzt > merker)
                {
                    // A failed write is ignored, so a locked or read-only file still lets the
                    // already checked record be returned.
                    try { SaveLocalActivation(eintrag with { ZuletztGesehenUtc = jetzt.ToString("O") }); }
                    catch { }
                }
            }
        }

        // Only Gueltig and Nachfrist count as activated. For example, Abgelaufen or Unlesbar
        // returns null.
        if (status != Tokenstatus.Gueltig && status != Tokenstatus.Nachfrist) return null;
        return eintrag;
    }

    /// <summary>
    /// Die Datei, gelesen und geprüft, ohne irgendetwas zu schreiben.
    /// Wer nur etwas anzeigen will, kommt mit dieser Fassung aus.
    /// </summary>
    public static ActivationRecord? RohLaden(out Tokenstatus status, out Lizenzinhalt? inhalt)
    {
        // Preset so that a missing file or a JSON body of null returns with status Unlesbar.
        status = Tokenstatus.Unlesbar;
        inhalt = null;
        try
        {
            if (!File.Exists(ActivationFilePath)) return null;
            var encrypted = File.ReadAllBytes(ActivationFilePath);
            var plain     = ProtectedData.Unprotect(encrypted, null, DataProtectionScope.CurrentUser);
            var json      = Encoding.UTF8.GetString(plain);
            var eintrag   = JsonSerializer.Deserialize<ActivationRecord>(json);
            if (eintrag is null) return null;
            using var schluessel = OeffentlicherSchluessel();
            // The record is returned whatever the status is. Judging it is left to the caller.
            status = Lizenztoken.Pruefen(eintrag.LicenseToken, schluessel, GetMachineId(), Produkt, out inhalt);
            return eintrag;
        }
        catch
        {
            status = Tokenstatus.Unlesbar;
            return null;
        }
    }

    private static DateTime AnkerLesen(ActivationRecord eintrag)
    {
        // RoundtripKind keeps the UTC kind of the "O" strings written by this class. Empty or
        // malformed text gives MinValue, so the first successful load always writes an anchor.
        if (!DateTime.TryParse(eintrag.ZuletztGesehenUtc, null,
                System.Globalization.DateTimeStyles.RoundtripKind, out var t))
            return DateTime.MinValue;
        return t.ToUniversalTime();
    }

    /// <summary>
    /// Der Inhalt des gespeicherten Nachweises, unabhängig davon, ob er noch gültig ist.
    /// </summary>
    public static Lizenzinhalt? GespeicherterInhalt()
    {
        try
        {
            if (!File.Exists(ActivationFilePath)) return null;
            var encrypted = File.ReadAllBytes(ActivationFilePath);
            var plain     = ProtectedData.Unprotect(encrypted, null, DataProtectionScope.CurrentUser);
            var json      = Encoding.UTF8.GetString(plain);
            var eintrag   = JsonSerializer.Deserialize<ActivationRecord>(json);
            using var schluessel = OeffentlicherSchluessel();
            // A JSON body of null passes a null token through eintrag?. The status is discarded,
            // so content comes back even for expired or mismatched tokens, or null if Pruefen
            // supplies none.
            Lizenztoken.Pruefen(eintrag?.LicenseToken, schluessel, GetMachineId(), Produkt, out var inhalt);
            return inhalt;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Because this goes through LadeUndPruefe, asking the question can rewrite the file with a
    /// newer anchor.
    /// </summary>
    public static bool IsActivated() => LoadLocalActivation() is not null;
    /// <summary>
    /// Entfernt die lokale Freischaltung vom Rechner. Der nächste Start sieht dann keine Lizenz.
    /// </summary>
    public static void ClearLocalActivation()
    {
        // A missing file is a no-op, and delete errors are swallowed.
        try { if (File.Exists(ActivationFilePath)) File.Delete(ActivationFilePath); }
        catch { }
    }

    /// <summary>
    /// Overwrites the whole file. Exceptions reach the caller: LadeUndPruefe ignores them,
    /// ActivateAsync reports them as a connection failure, and VerifyAsync returns Unreachable.
    /// </summary>
    private static void SaveLocalActivation(ActivationRecord eintrag)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(ActivationFilePath)!);
        var json      = JsonSerializer.Serialize(eintrag);
        var plain     = Encoding.UTF8.GetBytes(json);
        var encrypted = ProtectedData.Protect(plain, null, DataProtectionScope.CurrentUser);
        File.WriteAllBytes(ActivationFilePath, encrypted);
    }

    public static async Task<ActivationResult> ActivateAsync(string key, string firmenname)
    {
        // Removes dashes and spaces, then uppercases. For example, "ab12-cd34 " becomes
        // "AB12CD34".
        var schluessel = key.Replace("-", "").Replace(" ", "").Trim().ToUpperInvariant();
        // Computed once so the request and the token check use the same ID.
        var geraet     = GetMachineId();
        try
        {
            var post = new
            {
                key         = schluessel,
                companyName = firmenname,
                machineId   = geraet,
                version     = UpdateCheckService.GetCurrentVersion()
            };
            // TrimEnd('/') keeps a base URL ending in "/" from producing "//activate".
            var antwort = await Http.PostAsJsonAsync(ServerBaseUrl.TrimEnd('/') + "/activate", post);

            if (antwort.IsSuccessStatusCode)
            {
                var inhalt = await antwort.Content.ReadFromJsonAsync<AktivierungsAntwort>();
                // A missing body or token becomes "", which the check below rejects unless Pruefen
                // returns Gueltig.
                var token  = inhalt?.LicenseToken ?? "";

                // Gespeichert wird nur ein Nachweis, der mit dem mitgelieferten Schlüssel
                // für dieses Gerät und dieses Produkt gültig ist.
                using (var schluessel0 = OeffentlicherSchluessel())
                {
                    var pruef = Lizenztoken.Pruefen(token, schluessel0, geraet, Produkt, out var inhalt0);
                    // Only Gueltig is accepted here. Nachfrist, which loading tolerates, fails an
                    // activation.
                    if (pruef != Tokenstatus.Gueltig)
                        return ActivationResult.Fail(
                            "Der Lizenzserver hat keinen gültigen Nachweis geliefert.\n\n" +
                            Lizenztoken.Klartext(pruef) +
                            "\n\nBitte prüfen Sie, ob die Verbindung zu lizenz.example umgeleitet wird, und wenden Sie sich an Nordwerk&Sohn.");
                }

                // ZuletztGesehenUtc stays empty, so the first LadeUndPruefe writes the anchor.
                var eintrag = new ActivationRecord(
                    schluessel,
                    firmenname,
                    geraet,
                    DateTime.UtcNow.ToString("O"),
                    token);

                SaveLocalActivation(eintrag);
                return ActivationResult.Ok();
            }

            // Der Server nennt den Grund im Feld reason.
            // Ohne ihn waere jede 404 ein falscher Schluessel, obwohl die Anfrage gar nicht durchkam.
            var grund   = await GrundLesen(antwort);
            // Only used in the generic message at the end.
            var codeIst = (int)antwort.StatusCode;

            // A 404 means a wrong key only when reason is "not_found". Any other 404, including
            // one with no JSON body, is reported as the server path not being reached.
            if (antwort.StatusCode == HttpStatusCode.NotFound)
                return grund == "not_found"
                    ? ActivationResult.Fail("Der eingegebene Lizenzschlüssel wurde nicht gefunden. Bitte prüfen Sie die Eingabe.")
                    : ActivationResult.Fail(
                        "Unter https://lizenz.example/jalrolia ist kein Lizenzserver erreichbar (Fehler 404).\n\n" +
                        "Der Schlüssel selbst ist damit noch gar nicht geprüft worden. Bitte wenden Sie sich an Nordwerk&Sohn.");

            // The reason checks apply to any non-success status and run before the 409 check.
            if (grund == "deactivated")
                return ActivationResult.Fail("Dieser Lizenzschlüssel wurde deaktiviert. Bitte wenden Sie sich an Nordwerk&Sohn.");

            if (grund == "expired")
                return ActivationResult.Fail("Dieser Lizenzschlüssel ist abgelaufen. Bitte wenden Sie sich an Nordwerk&Sohn für eine Verlängerung.");

            // A 409 without one of those reasons means the key is bound to another machine.
            if (antwort.StatusCode == HttpStatusCode.Conflict)
                return ActivationResult.Fail(
                    "Dieser Lizenzschlüssel ist bereits auf einem anderen Gerät aktiviert. " +
                    "Bitte wenden Sie sich an Nordwerk&Sohn, um den Schlüssel zurücksetzen zu lassen.");

            // For example, a 500 with no known reason gives "Serverfehler 500".
            return ActivationResult.Fail($"Aktivierung fehlgeschlagen (Serverfehler {codeIst}).");
        }
        catch (Exception ex)
        {
            // This also catches the 15 second timeout and exceptions thrown by
            // SaveLocalActivation.
            return ActivationResult.Fail(
                "Keine Verbindung zum Aktivierungsserver möglich.\n\n" +
                "Bitte Internetverbindung prüfen und erneut versuchen.\n\n" +
                "Einzelheiten: " + ex.Message);
        }
    }

    /// <summary>
    /// Prüft die Freischaltung online. Ein mitgelieferter Nachweis wird nur gespeichert,
    /// wenn er mit dem mitgelieferten Schlüssel für dieses Gerät gültig ist.
    /// </summary>
    public static async Task<VerifyResult> VerifyAsync(ActivationRecord eintrag)
    {
        try
        {
            // Covers both sending the request and reading the body. Cancellation throws and ends
            // in Unreachable.
            using var abbruch = new CancellationTokenSource(TimeSpan.FromSeconds(5));
            var antwort = await Http.PostAsJsonAsync(
                ServerBaseUrl.TrimEnd('/') + "/verify",
                new
                {
                    key       = eintrag.Key,
                    machineId = eintrag.MachineId,
                    version   = UpdateCheckService.GetCurrentVersion()
                }, abbruch.Token);

            // A non-success status counts as unreachable, not invalid. Only a body with Valid
            // false yields Invalid.
            if (!antwort.IsSuccessStatusCode)
                return VerifyResult.Unreachable();

            var inhalt = await antwort.Content.ReadFromJsonAsync<VerifyResponse>(abbruch.Token);
            if (inhalt is null)
                return VerifyResult.Unreachable();

            // A null reason becomes "unknown", which TranslateInvalidReason maps to the general
            // text.
            if (!inhalt.Valid)
                return VerifyResult.Invalid(inhalt.Reason ?? "unknown");

            // Übernommen wird nur ein Nachweis mit gültiger Signatur für dieses Gerät und dieses Produkt.
            if (!string.IsNullOrWhiteSpace(inhalt.LicenseToken))
            {
                using var schluessel1 = OeffentlicherSchluessel();
                if (Lizenztoken.Pruefen(inhalt.LicenseToken, schluessel1, eintrag.MachineId, Produkt, out _) == Tokenstatus.Gueltig)
                    SaveLocalActivation(eintrag with { LicenseToken = inhalt.LicenseToken, ZuletztGesehenUtc = DateTime.UtcNow.ToString("O") });
            }

            // ExpiresAt is passed through as the server's string, unparsed.
            return VerifyResult.Valid(inhalt.ExpiresAt);
        }
        catch
        {
            return VerifyResult.Unreachable();
        }
    }

    /// <summary>
    /// Übersetzt den internen Grundschlüssel aus dem Server in Klartext für den Benutzer.
    /// Unbekannte Gründe ergeben einen allgemeinen Text.
    /// </summary>
    public static string TranslateInvalidReason(string grund) => grund switch
    {
        "deactivated" => "Der Lizenzschlüssel wurde deaktiviert.",
        "expired"     => "Der Lizenzschlüssel ist abgelaufen.",
        "reset"       => "Der Lizenzschlüssel wurde zurückgesetzt.",
        "machine_mismatch" => "Der Lizenzschlüssel ist inzwischen auf einem anderen Gerät aktiv.",
        "not_found"   => "Der Lizenzschlüssel wurde nicht gefunden.",
        _             => "Der Lizenzschlüssel ist nicht mehr gültig."
    };

    /// <summary>
    /// Das Feld reason aus der Serverantwort, oder null.
    /// </summary>
    private static async Task<string?> GrundLesen(HttpResponseMessage antwort)
    {
        try
        {
            // A body that is not JSON, a root that is not an object, or a reason that is not a
            // string throws, and the catch turns that into null.
            using var doc = await antwort.Content.ReadFromJsonAsync<JsonDocument>();
            return doc is not null && doc.RootElement.TryGetProperty("reason", out var reason)
                ? reason.GetString()
                : null;
        }
        catch
        {
            return null;
        }
    }
}

/// <summary>
/// ReadFromJsonAsync uses web defaults, so camelCase fields such as "valid" and "licenseToken" bind
/// case-insensitively.
/// </summary>
public record VerifyResponse(
    bool   Valid,
    string? Reason,
    string? KeyType,
    string? ExpiresAt,
    string? LicenseToken);

/// <summary>
/// Of these fields, only LicenseToken is read by ActivateAsync.
/// </summary>
public record AktivierungsAntwort(
    bool   Success,
    string KeyType,
    string? ExpiresAt,
    string? LicenseToken);

/// <summary>
/// Ergebnis der Online-Prüfung.
/// </summary>
public class VerifyResult
{
    /// <summary>
    /// The private init means only the three factory methods below set these values.
    /// </summary>
    public VerifyStatus Status   { get; private init; }
    public string?      Reason   { get; private init; }
    public string?      ExpiresAt { get; private init; }

    public static VerifyResult Valid(string? expiresAt = null) =>
        new() { Status = VerifyStatus.Valid, ExpiresAt = expiresAt };

    public static VerifyResult Invalid(string grund) =>
        new() { Status = VerifyStatus.Invalid, Reason = grund };

    public static VerifyResult Unreachable() =>
        new() { Status = VerifyStatus.Unreachable };
}
