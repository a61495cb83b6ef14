/*
 * At startup this applies the theme and then decides whether the program may run before any main
 * window is created. It loads the stored activation and asks the server about it. If the local
 * signature fails, it first retries online in case the key was renewed. It warns about bad tokens
 * and clears activations the server reports as invalid, except an expiry still inside the grace
 * period. In that grace period it shows how many days remain. The variables eintrag and
 * tokenStatus carry the result from step to step, and a null eintrag means the activation window
 * must be shown.
 */
using System;
using System.Windows;
using JalroLia.Lizenz;
using JalroLia.Services;

namespace JalroLia;

public partial class App : Application
{
    protected override async void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        ThemeVerwaltung.Anwenden(Einstellungen.Laden().DunklesDesign);

        // 1) Bereits gespeicherte Aktivierung prüfen
        var eintrag = ActivationService.LadeUndPruefe(out var tokenStatus);

        // Lokaler Token manipuliert oder widerrufen: Der Schlüssel kann inzwischen
        // verlängert worden sein - online prüfen und den Token danach neu laden.
        if (eintrag == null && tokenStatus == Tokenstatus.SignaturFalsch)
        {
            // Reads the stored entry without the signature check so it can still be sent to the
            // server; the two out values are not needed here.
            var roh = ActivationService.RohLaden(out _, out _);
            if (roh != null && (await ActivationService.VerifyAsync(roh)).Status == VerifyStatus.Valid)
                eintrag = ActivationService.LadeUndPruefe(out tokenStatus);
        }

        // This message also appears when the online retry above did not give Valid, because
        // tokenStatus is still SignaturFalsch. Any other status with no entry goes straight to the
        // activation window without a message.
        if (eintrag == null && tokenStatus is Tokenstatus.SignaturFalsch or Tokenstatus.PasstNicht)
        {
            MessageBox.Show(Lizenztoken.Klartext(tokenStatus) + "\n\n" +
                (tokenStatus == Tokenstatus.SignaturFalsch
                    ? "Zum Weiterarbeiten einen neuen Schlüssel eingeben - oder, falls der Schlüssel bereits verlängert wurde, das Programm mit Internetverbindung neu starten."
                    : "Bitte aktivieren Sie das Programm erneut."),
                "JALROLIA – Lizenz", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        // 2) Bei Internetverbindung: Gültigkeit beim Freischalt-Server prüfen
        if (eintrag != null)
        {
            // Only an Invalid result removes the activation; every other status keeps the local
            // token in use.
            var ergebnis = await ActivationService.VerifyAsync(eintrag);
            if (ergebnis.Status == VerifyStatus.Invalid)
            {
                // An expiry the server reports during the local grace period is tolerated, so this
                // branch is empty on purpose.
                if (tokenStatus == Tokenstatus.Nachfrist && ergebnis.Reason == "expired")
                {
                    // Gnadenfrist - eingeschränkt weiterarbeiten (Hinweis steht unten)
                }
                else
                {
                    ActivationService.ClearLocalActivation();
                    MessageBox.Show("Ihre Lizenz ist nicht mehr gültig:\n" + ActivationService.TranslateInvalidReason(ergebnis.Reason ?? "") +
                        "\n\nBitte aktivieren Sie das Programm erneut.", "JALROLIA – Lizenz ungültig", MessageBoxButton.OK, MessageBoxImage.Warning);
                    // Setting eintrag to null sends the flow to the activation window below.
                    eintrag = null;
                }
            }
        }

        // 2b) Abgelaufen (aber noch in der Gnadenfrist): Hinweis, dass dies das letzte Arbeiten ist.
        //     Der Token kann inzwischen durch Fernverlängerung erneuert worden sein -
        //     deshalb Status erneut holen.
        if (eintrag != null)
        {
            // If reloading returns null, the entry that was already checked is kept.
            eintrag = ActivationService.LadeUndPruefe(out tokenStatus) ?? eintrag;
            if (tokenStatus == Tokenstatus.Nachfrist)
            {
                var inhalt = ActivationService.GespeicherterInhalt();
                // Example: with -1 remaining days, 3 + (-1) gives 2 days. Missing content gives 0.
                // Math.Max clamps lower values, so -5 becomes -2 and then 0.
                var restTage = 3 + (inhalt?.VerbleibendeTage() ?? -3); // aktuelle Nachfrist-Tage
                MessageBox.Show("Die Lizenz ist abgelaufen. JALROLIA läuft noch " + Math.Max(restTage, 0) + " Tag(e) in der " +
                    "Nachfrist, danach wird das Programm gesperrt.\n\n" +
                    "Bitte den Schlüssel verlängern lassen und mit Internetverbindung neu starten - oder einen neuen Schlüssel eingeben.",
                    "JALROLIA – Lizenz abgelaufen", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        // 3) Nicht aktiviert → Aktivierungsfenster
        if (eintrag == null)
        {
            var aktivierung = new ActivationWindow();
            // The result is true only after a successful activation in that window. Quitting or
            // closing it ends the program.
            if (aktivierung.ShowDialog() != true)
            {
                Shutdown();
                return;
            }
        }

        var hauptfenster = new MainWindow();
        MainWindow = hauptfenster;
        hauptfenster.Show();

        // This is set only after the main window is shown, so this mode never applies to the
        // activation dialog closing.
        ShutdownMode = ShutdownMode.OnLastWindowClose;
    }
}
