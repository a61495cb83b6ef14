/*
 * Collects a company name and a license key and activates the program through
 * ActivationService.ActivateAsync. While the user types, the key box is reformatted into
 * dash-separated groups of five letters or digits, up to 15 characters. The flag _formatiertGerade
 * stops the handler from reacting to its own rewrite. On the button click, input is checked first
 * and only then sent to the server. The dialog result is true only after a successful activation,
 * and App relies on that.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JalroLia.Services;

namespace JalroLia;

/// <summary>Eingabefenster für Firmenname und Lizenzschlüssel (Erst-Aktivierung).</summary>
public partial class ActivationWindow : Window
{
    /// <summary>
    /// True only while the handler writes the formatted text back into the key box.
    /// </summary>
    private bool _formatiertGerade;

    public ActivationWindow()
    {
        InitializeComponent();
        FirmenNameFeld.Focus();
    }

    private void SchluesselFeld_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Reentrancy-Schutz: Der Code unten setzt Text = formatiert, was dieses Ereignis
        // erneut auslöst.
        if (_formatiertGerade) return;

        var feld = (TextBox)sender;
        var roh = new string(feld.Text.Where(char.IsLetterOrDigit).ToArray());
        if (roh.Length > 15) roh = roh.Substring(0, 15);

        var gruppen = new System.Collections.Generic.List<string>();
        // Example: "ab12c-d3e4f9" is stripped to "ab12cd3e4f9" (11 chars), giving groups "ab12c",
        // "d3e4f" and "9", joined as "ab12c-d3e4f-9".
        for (var i = 0; i < roh.Length; i += 5)
            gruppen.Add(roh.Substring(i, Math.Min(5, roh.Length - i)));
        var formatiert = string.Join("-", gruppen);

        // Leaves already formatted text alone, so the caret is not forced to the end on every
        // keystroke.
        if (formatiert == feld.Text) return;

        _formatiertGerade = true;
        feld.Text = formatiert;
        feld.CaretIndex = feld.Text.Length; // Cursor ans Ende
        _formatiertGerade = false;
    }

    private async void AktivierenKnopf_Click(object sender, RoutedEventArgs e)
    {
        var firma = FirmenNameFeld.Text.Trim();
        // Uses the same filter as the formatting, so the dashes are not counted toward the 15
        // characters.
        var schluessel = new string(SchluesselFeld.Text.Where(char.IsLetterOrDigit).ToArray());

        if (string.IsNullOrWhiteSpace(firma))
        {
            Melden("Bitte geben Sie einen Firmennamen ein.");
            FirmenNameFeld.Focus();
            return;
        }
        if (schluessel.Length != 15)
        {
            Melden("Der Lizenzschlüssel muss genau 15 Zeichen lang sein.");
            SchluesselFeld.Focus();
            return;
        }

        // Both buttons stay disabled while the request is awaited, so the user can neither send a
        // second activation nor close the dialog; they are re-enabled only on failure.
        AktivierenKnopf.IsEnabled = false;
        BeendenKnopf.IsEnabled = false;
        AktivierenKnopf.Content = "Wird geprüft …";
        MeldungText.Visibility = Visibility.Collapsed;

        var ergebnis = await ActivationService.ActivateAsync(schluessel, firma);

        if (ergebnis.Success)
        {
            DialogResult = true;
            Close();
        }
        else
        {
            Melden(ergebnis.ErrorMessage ?? "Die Aktivierung ist fehlgeschlagen.");
            AktivierenKnopf.IsEnabled = true;
            BeendenKnopf.IsEnabled = true;
            AktivierenKnopf.Content = "Aktivieren";
        }
    }

    private void Melden(string text)
    {
        MeldungText.Text = text;
        MeldungText.Visibility = Visibility.Visible;
    }

    private void BeendenKnopf_Click(object sender, RoutedEventArgs e)
    {
        // A false result makes App shut the program down.
        DialogResult = false;
        Close();
    }
}
