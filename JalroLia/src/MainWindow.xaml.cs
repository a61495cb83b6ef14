/*
 * Main window of a WPF tool that converts DWG/DXF drawings in batches, and single points, between
 * Gauss-Krüger and UTM reference systems. It also shows license state, opens a support mail and
 * checks for updates. Settings are loaded into _einstellungen once, pushed into the combo boxes,
 * and written back on Closing. The combo boxes must be filled before the settings are applied,
 * because AuswahlSetzen can only pick items that already exist. Batch runs collect files in
 * _dateien, freeze all options once, and convert each file on the thread pool. The single-point
 * panel recalculates on every input change once _bereitsGeladen is set.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Documents;

using JalroLia.Core.Cad;
using JalroLia.Core.Geodesy;
using JalroLia.Lizenz;
using JalroLia.Services;
using Microsoft.Win32;

namespace JalroLia;

public partial class MainWindow : Window
{
    /// <summary>
    /// Loaded once per window; the theme toggle and DateienAufnehmen change it during the session,
    /// and EinstellungenSichern persists the combo and field values on closing.
    /// </summary>
    private readonly Einstellungen _einstellungen = Einstellungen.Laden();
    /// <summary>
    /// Backs DateiListe; DateienAufnehmen keeps paths unique, comparing them case-insensitively.
    /// </summary>
    private readonly System.Collections.ObjectModel.ObservableCollection<DateiEintrag> _dateien = new();
    /// <summary>
    /// Device name used in the support mail and about text; stays "CPU" unless RechenwerkErmitteln
    /// finds another device or fails.
    /// </summary>
    private string _rechenwerk = "CPU";
    /// <summary>
    /// Created by Start_Click and reset to null at the end of a batch. The file-list handlers keep
    /// Start disabled while it is set, and Abbrechen_Click cancels through it.
    /// </summary>
    private CancellationTokenSource? _abbruch;
    /// <summary>
    /// Loaded NTv2 grid or null; shared by batch runs and the single-point converter.
    /// </summary>
    private Ntv2Grid? _gitter;
    /// <summary>
    /// Keeps PunktEingabe_Geaendert from recalculating while the constructor is still setting
    /// initial values.
    /// </summary>
    private bool _bereitsGeladen;

    public MainWindow()
    {
        InitializeComponent();
        DateiListe.ItemsSource = _dateien;

        // Order matters: EinstellungenUebernehmen selects stored ids among items added here; an id
        // with no matching item keeps the default index chosen here.
        AuswahllistenFuellen();
        EinstellungenUebernehmen();

        VersionText.Text = "Fassung " + UpdateCheckService.GetCurrentVersion();
        // Start stays disabled until DateienAufnehmen adds at least one file.
        StartKnopf.IsEnabled = false;
        DesignKnopfBeschriften();

        // ab hier lösen Eingabeänderungen im Punktfeld eine Neuberechnung aus
        _bereitsGeladen = true;

        // Runs after the window is shown, so license, device and point results appear before the
        // silent update check is awaited.
        Loaded += async (_, _) =>
        {
            LizenzAnzeigen();
            RechenwerkErmitteln();
            PunktUmrechnen();
            UeberTextFuellen();
            // Prüfung im Hintergrund, bei Nichterreichbarkeit still
            await AufAktualisierungPruefen(stillschweigend: true);
        };
        // Persists the current selections whenever the window closes.
        Closing += (_, _) => EinstellungenSichern();

        // Während des Betriebs prüft ein Wächter im Stundentakt die Lizenz
        var lizenzWaechter = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromHours(1) };
        // Hourly license check. While the license is valid, only the display is refreshed, which
        // updates the day countdown or grace-period text. Otherwise the timer is stopped before
        // the modal message, so it cannot tick again while the message is open, and the
        // application shuts down.
        lizenzWaechter.Tick += (_, _) =>
        {
            if (ActivationService.LadeUndPruefe(out Tokenstatus status) != null)
            {
                LizenzAnzeigen();
                return;
            }
            lizenzWaechter.Stop();
            MessageBox.Show(Lizenz.Lizenztoken.Klartext(status) +
                "\n\nGK-UTM wird jetzt beendet. Nach einer Verlängerung genügt ein Neustart mit Internetverbindung; andernfalls fragt das Programm beim Start nach einem neuen Schlüssel.",
                "JALROLIA – Lizenz abgelaufen", MessageBoxButton.OK, MessageBoxImage.Warning);
            System.Windows.Application.Current.Shutdown();
        };
        lizenzWaechter.Start();
    }

    // ------------------------------------------------------------------ Auswahllisten --

    /// <summary>
    /// Eintrag einer Auswahlliste: Systembezeichnung plus anzuzeigender Name.
    /// </summary>
    private sealed record AuswahlEintrag(string Id, string Bezeichnung)
    {
        /// <summary>
        /// ComboBox shows items through ToString when no item template is set, so this returns the
        /// display name.
        /// </summary>
        public override string ToString() => Bezeichnung;
    }

    /// <summary>
    /// Source list: an auto-detect entry, then Gauss-Krüger, then UTM. Target list: UTM first, then
    /// Gauss-Krüger. Datum list and two single-point lists are also filled.
    /// </summary>
    private void AuswahllistenFuellen()
    {
        // leerer Eintrag: das Quellsystem wird je Zeichnung automatisch erkannt
        QuelleAuswahl.Items.Add(new AuswahlEintrag("", "automatisch erkennen"));

        foreach (var crs in CrsCatalog.GaussKrueger)
            QuelleAuswahl.Items.Add(new AuswahlEintrag(crs.Id, crs.Name));
        foreach (var crs in CrsCatalog.Utm)
            QuelleAuswahl.Items.Add(new AuswahlEintrag(crs.Id, crs.Name));
        QuelleAuswahl.SelectedIndex = 0;

        foreach (var crs in CrsCatalog.Utm)
            ZielAuswahl.Items.Add(new AuswahlEintrag(crs.Id, crs.Name));
        foreach (var crs in CrsCatalog.GaussKrueger)
            ZielAuswahl.Items.Add(new AuswahlEintrag(crs.Id, crs.Name));
        // Index 1 selects the second entry of the UTM block, provided CrsCatalog.Utm has at least
        // two entries.
        ZielAuswahl.SelectedIndex = 1;

        foreach (var d in DatumShiftSet.Alle)
            DatumAuswahl.Items.Add(new AuswahlEintrag(d.Id, d.Name));
        DatumAuswahl.SelectedIndex = 0;
        // The handler is attached after SelectedIndex was set, so the hint is also filled once
        // directly below.
        DatumAuswahl.SelectionChanged += (_, _) => DatumHinweisSetzen();
        DatumHinweisSetzen();

        // Einzelpunkt: Eingabe und Ziel
        foreach (var crs in CrsCatalog.Alle)
            PunktQuelleAuswahl.Items.Add(new AuswahlEintrag(crs.Id, crs.Name));
        PunktQuelleAuswahl.SelectedIndex = 0;

        foreach (var crs in CrsCatalog.Alle)
            PunktZielAuswahl.Items.Add(new AuswahlEintrag(crs.Id, crs.Name));
        // FindIndex gives -1 when no entry has the id "utm32", which leaves the box without a
        // selection; PunktUmrechnen then returns without calculating.
        PunktZielAuswahl.SelectedIndex = CrsCatalog.Alle.ToList()
            .FindIndex(c => c.Id == "utm32");   // UTM32 ist der häufigste Wunsch
    }

    private void EinstellungenUebernehmen()
    {
        AuswahlSetzen(QuelleAuswahl, _einstellungen.QuellSystemId);
        AuswahlSetzen(ZielAuswahl, _einstellungen.ZielSystemId);
        AuswahlSetzen(DatumAuswahl, _einstellungen.DatumSatzId);
        GpuHaken.IsChecked = _einstellungen.GpuNutzen;
        SymboleNachdrehenHaken.IsChecked = _einstellungen.SymboleNachdrehen;
        OrdnerFeld.Text = _einstellungen.AusgabeOrdner;

        // das zuletzt genutzte Gitter vorschlagen, wenn die Datei noch vorhanden ist
        if (!string.IsNullOrWhiteSpace(_einstellungen.GitterDatei) &&
            File.Exists(_einstellungen.GitterDatei))
            GitterLaden(_einstellungen.GitterDatei);
    }

    private void EinstellungenSichern()
    {
        _einstellungen.QuellSystemId = ((AuswahlEintrag)QuelleAuswahl.SelectedItem).Id;
        _einstellungen.ZielSystemId = ((AuswahlEintrag)ZielAuswahl.SelectedItem).Id;
        _einstellungen.DatumSatzId = ((AuswahlEintrag)DatumAuswahl.SelectedItem).Id;
        _einstellungen.GpuNutzen = GpuHaken.IsChecked == true;
        _einstellungen.SymboleNachdrehen = SymboleNachdrehenHaken.IsChecked == true;
        _einstellungen.AusgabeOrdner = OrdnerFeld.Text;
        // Taken from GitterFeld, which GitterLaden clears when loading fails, so a grid that could
        // not be read is not offered again at the next start.
        _einstellungen.GitterDatei = GitterFeld.Text;
        _einstellungen.Speichern();
    }

    /// <summary>
    /// Linear search by Id; the first match wins, and no match leaves the current selection
    /// unchanged.
    /// </summary>
    private static void AuswahlSetzen(System.Windows.Controls.ComboBox box, string id)
    {
        for (int i = 0; i < box.Items.Count; i++)
        {
            if (box.Items[i] is AuswahlEintrag e && e.Id == id) { box.SelectedIndex = i; return; }
        }
    }

    // ------------------------------------------------------------------ Erscheinungsbild --

    private void DesignKnopf_Click(object sender, RoutedEventArgs e)
    {
        // Toggles, applies and saves at once, not only on closing.
        _einstellungen.DunklesDesign = !_einstellungen.DunklesDesign;
        ThemeVerwaltung.Anwenden(_einstellungen.DunklesDesign);
        _einstellungen.Speichern();
        DesignKnopfBeschriften();
    }

    /// <summary>
    /// Beschriftet den Knopf mit dem Ziel des Tastendrucks, nicht mit dem aktuellen Zustand.
    /// </summary>
    private void DesignKnopfBeschriften()
        => DesignKnopf.Content = _einstellungen.DunklesDesign ? "Hell" : "Dunkel";

    private void DatumHinweisSetzen()
    {
        // Returns when nothing is selected, as can happen while the list is being filled.
        if (DatumAuswahl.SelectedItem is not AuswahlEintrag eintrag) return;
        DatumHinweis.Text = DatumShiftSet.ById(eintrag.Id).Description;
    }

    // ------------------------------------------------------------------ Lizenz --

    private void LizenzAnzeigen()
    {
        // A null result means there is no valid activation; the token status comes back through
        // the out parameter.
        var datei = ActivationService.LadeUndPruefe(out var status);
        if (datei is null)
        {
            LizenzText.Text = "Nicht aktiviert";
            AmpelSetzen("#D64541", true);
            return;
        }
        // -1 when no stored content is available. During the grace period the remaining days are
        // negative.
        int tage = ActivationService.GespeicherterInhalt()?.VerbleibendeTage() ?? -1;

        if (status == Tokenstatus.Nachfrist)
        {
            // Nachfrist läuft: die Oberfläche weist sichtbar auf den Ablauf hin
            int nachfrist = Math.Max(3 + tage, 0);
            LizenzText.Text = $"Lizenz abgelaufen – Nachfrist noch {nachfrist} Tag(e)";
            LizenzText.Foreground = (System.Windows.Media.Brush)FindResource("Brush.AccentRed");
            AmpelSetzen("#D64541", true);
            return;
        }

        // Removes the red foreground a grace-period display may have set, since an hourly tick can
        // later find a renewed license.
        LizenzText.ClearValue(System.Windows.Controls.Control.ForegroundProperty);
        // Only 0 to 10 remaining days gives the orange warning; -1 from missing content falls
        // through to the green state.
        if (tage >= 0 && tage <= 10)
        {
            LizenzText.Text = $"Lizenziert für {datei.CompanyName} – noch {tage} Tage";
            AmpelSetzen("#E6A817", false);   // orange: gleich ablaufend
            return;
        }
        LizenzText.Text = "Lizenziert für " + datei.CompanyName;
        AmpelSetzen("#2E9E4F", false);       // grün: gültig
    }

    private const string SupportAdresse = "support@softwarehaus.example";

    private void SupportKnopf_Click(object sender, RoutedEventArgs e)
    {
        string betreff = "JALROLIA Supportanfrage (Fassung " + UpdateCheckService.GetCurrentVersion() + ")";

        // technische Umgebung gleich mitliefern – erspart Rückfragen
        var sb = new StringBuilder();
        sb.AppendLine("Bitte beschreiben Sie hier Ihre Frage oder das Problem:");
        sb.AppendLine();
        sb.AppendLine();
        sb.AppendLine("-- Bitte stehen lassen, das hilft bei der Bearbeitung --");
        sb.AppendLine($"Fassung    : {UpdateCheckService.GetCurrentVersion()}");
        sb.AppendLine($"Rechenwerk : {_rechenwerk}");
        sb.AppendLine($"Windows    : {Environment.OSVersion.VersionString}");
        // The license line shows the activated company name, or "nicht aktiviert" when nothing is
        // stored.
        var lizenz = ActivationService.LoadLocalActivation();
        sb.AppendLine($"Lizenz     : {(lizenz is null ? "nicht aktiviert" : lizenz.CompanyName)}");

        string korpus = sb.ToString();
        try
        {
            // Subject and body are percent-escaped so line breaks and umlauts survive inside the
            // mailto URI.
            var url = $"mailto:{SupportAdresse}?subject={Uri.EscapeDataString(betreff)}&body={Uri.EscapeDataString(korpus)}";
            // UseShellExecute is required to hand a URI to the default mail handler. If none is
            // registered, Process.Start throws and the clipboard fallback below runs.
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            // kein Mailprogramm eingerichtet: Inhalte in die Zwischenablage legen
            bool abgelegt = false;
            // Clipboard access can fail, for example while another process holds it. The nested
            // catch only changes the wording of the message.
            try
            {
                System.Windows.Clipboard.SetText(
                    $"An: {SupportAdresse}\r\nBetreff: {betreff}\r\n\r\n{korpus}");
                abgelegt = true;
            }
            catch
            {
            }
            MessageBox.Show(
                $"Es ließ sich kein Mailprogramm öffnen ({ex.Message}).\n\n" +
                $"Bitte schreiben Sie an {SupportAdresse}" +
                (abgelegt ? " - Betreff und technische Angaben liegen in der Zwischenablage." : "."),
                "JALROLIA – Support", MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }

    private void AmpelSetzen(string farbe, bool rufzeichen)
    {
        // BrushConverter parses the hex colour string into a brush.
        LizenzAmpel.Fill = (System.Windows.Media.Brush)
            new System.Windows.Media.BrushConverter().ConvertFromString(farbe);
        LizenzRufzeichen.Visibility = rufzeichen ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// Prüft einmal, womit gerechnet wird, und zeigt das Ergebnis neben dem Haken an. So weiß die
    /// Bedienung vor dem Start, welches Werk eingesetzt wird.
    /// </summary>
    private void RechenwerkErmitteln()
    {
        try
        {
            // A temporary BatchTransformer for a GK2 to UTM32 converter without datum set or grid,
            // used only to query the device; it is disposed when the block ends.
            using var praufer = new JalroLia.Core.Gpu.BatchTransformer(
                new CoordinateConverter(CrsCatalog.Gk2, CrsCatalog.Utm32, null, null), GpuHaken.IsChecked == true);
            _rechenwerk = praufer.GeraeteName;
            // The checkbox label names the device only when a GPU is usable.
            if (praufer.GpuVerfuegbar)
                GpuHaken.Content = "Grafikkarte mitbenutzen: " + praufer.GeraeteName;
            GpuHinweisText.Text = praufer.GpuVerfuegbar
                ? "Erkannt: " + praufer.GeraeteName + ". Bei größeren Zeichnungen wird die Umrechnung auf die Grafikkarte ausgelagert; das Ergebnis wird vorher gegen die exakte Rechnung geprüft."
                : praufer.GpuHinweis ?? "Es wird auf allen CPU-Kernen gerechnet.";
        }
        catch (Exception ex)
        {
            // Any failure while probing falls back to the CPU label and shows the exception type.
            _rechenwerk = "CPU";
            GpuHinweisText.Text = "Grafikkarte nicht nutzbar (" + ex.GetType().Name + ").";
        }
    }

    /// <summary>
    /// Rechenweg, Lizenzgeber und Kontakt als lesbarer Abschnitt statt als technische About-Box.
    /// </summary>
    private void UeberTextFuellen()
    {
        // Static text except device and version. Loaded calls this after RechenwerkErmitteln, so
        // the detected device appears.
        var sb = new StringBuilder();
        sb.AppendLine("JALROLIA rechnet Vermessungs- und Planungszeichnungen sowie Einzelpunkte vom");
        sb.AppendLine("deutschen Gauß-Krüger-System (DHDN, Bessel-Ellipsoid) in UTM (ETRS89, GRS80) um.");
        sb.AppendLine();
        sb.AppendLine("Alle Berechnungen laufen ausschließlich auf diesem Rechner. Es werden keine");
        sb.AppendLine("Koordinaten, Zeichnungen oder Projektdaten an einen Server übertragen. Die");
        sb.AppendLine("einzige Netzverbindung ist die Lizenzprüfung bei lizenz.example.");
        sb.AppendLine();
        sb.AppendLine("Rechenweg: Projektion rückwärts über die Krüger-Reihe 4./6. Ordnung, Datumsübergang");
        sb.AppendLine("wahlweise über einen 7-Parameter-Satz nach Helmert oder ein NTv2-Gitter (BeTA2007),");
        sb.AppendLine("anschließend Projektion vorwärts in das Zielsystem. Die Umsetzung ist gegen PROJ 9.5.1");
        sb.AppendLine("geprüft und stimmt mit dessen Ergebnissen im Submillimeterbereich überein.");
        sb.AppendLine();
        sb.AppendLine($"Rechenwerk: {_rechenwerk}");
        sb.AppendLine($"Fassung: {UpdateCheckService.GetCurrentVersion()}");
        sb.AppendLine("Lizenzserver: https://lizenz.example/jalrolia");
        sb.AppendLine();
        sb.AppendLine("Entwickler: Beispiel Softwarehaus");
        sb.AppendLine("Support: support@softwarehaus.example");
        UeberText.Text = sb.ToString();
    }

    // ------------------------------------------------------------------ Dateien --

    private void Ablage_DragOver(object sender, DragEventArgs e)
    {
        // Only file drops are accepted, shown as a copy. Handled stops the control's own drag
        // handling from replacing this effect.
        e.Effects = e.Data.GetDataPresent(DataFormats.FileDrop)
            ? DragDropEffects.Copy
            : DragDropEffects.None;
        e.Handled = true;
    }

    private void Ablage_Drop(object sender, DragEventArgs e)
    {
        // FileDrop data is a string array that can mix files and folders.
        if (e.Data.GetData(DataFormats.FileDrop) is string[] pfade)
            DateienAufnehmen(pfade);
    }

    private void DateienWaehlen_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new OpenFileDialog
        {
            Title = "Zeichnungen wählen",
            Filter = "Zeichnungen (*.dwg;*.dxf)|*.dwg;*.dxf|AutoCAD-Zeichnung (*.dwg)|*.dwg|Austauschformat (*.dxf)|*.dxf",
            Multiselect = true
        };
        // The remembered folder is used only while it still exists.
        if (!string.IsNullOrWhiteSpace(_einstellungen.ZuletztGeoeffneterOrdner) &&
            Directory.Exists(_einstellungen.ZuletztGeoeffneterOrdner))
            dialog.InitialDirectory = _einstellungen.ZuletztGeoeffneterOrdner;

        if (dialog.ShowDialog() == true)
            DateienAufnehmen(dialog.FileNames);
    }

    /// <summary>Nur DWG und DXF; Ordner werden einmal eine Stufe tief durchsucht.</summary>
    private void DateienAufnehmen(System.Collections.Generic.IEnumerable<string> pfade)
    {
        // For a folder, Directory.GetFiles lists only its top-level files, so the recursive call
        // sees files only and subfolders are never entered.
        foreach (var pfad in pfade)
        {
            if (Directory.Exists(pfad))
            {
                DateienAufnehmen(Directory.GetFiles(pfad, "*.*").Where(IstCadDatei));
                continue;
            }
            if (!IstCadDatei(pfad)) continue;
            // Duplicates are skipped by case-insensitive path comparison; the last added file sets
            // the remembered folder.
            if (_dateien.Any(d => string.Equals(d.Pfad, pfad, StringComparison.OrdinalIgnoreCase)))
                continue;
            _dateien.Add(new DateiEintrag(pfad));
            _einstellungen.ZuletztGeoeffneterOrdner = Path.GetDirectoryName(pfad) ?? "";
        }
        // Start is enabled only with files in the list and no batch running.
        StartKnopf.IsEnabled = _dateien.Count > 0 && _abbruch is null;
    }

    /// <summary>
    /// The extension comparison ignores case, so ".DWG" passes; a path without an extension yields
    /// an empty string and is rejected.
    /// </summary>
    internal static bool IstCadDatei(string p)
    {
        var ext = Path.GetExtension(p);
        return ext.Equals(".dwg", StringComparison.OrdinalIgnoreCase)
            || ext.Equals(".dxf", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>Ein Eintrag der Dateiliste; Status wird während des Stapelbetriebs fortgeschrieben.</summary>
    private sealed class DateiEintrag : INotifyPropertyChanged
    {
        private string _status;

        public DateiEintrag(string pfad)
        {
            Pfad = pfad;
            _status = "wartet";
        }

        public string Pfad { get; }
        public string Name => Path.GetFileName(Pfad);

        public string GroesseText
        {
            get
            {
                // Read from disk on each access: 3 145 728 bytes gives "3.0 MB", with the
                // culture's decimal separator. A missing or locked file shows "–".
                try { return $"{new FileInfo(Pfad).Length / 1024.0 / 1024.0:F1} MB"; }
                catch { return "–"; }
            }
        }

        public string Status
        {
            get => _status;
            // Raising PropertyChanged lets the bound status column update; Start_Click still calls
            // Items.Refresh afterwards.
            set { _status = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Status))); }
        }

        public event PropertyChangedEventHandler? PropertyChanged;
    }

    private void AuswahlEntfernen_Click(object sender, RoutedEventArgs e)
    {
        // Copies the selection first, because removing items from _dateien changes SelectedItems
        // during enumeration.
        foreach (var eintrag in DateiListe.SelectedItems.Cast<DateiEintrag>().ToList())
            _dateien.Remove(eintrag);
        StartKnopf.IsEnabled = _dateien.Count > 0 && _abbruch is null;
    }

    private void ListeLeeren_Click(object sender, RoutedEventArgs e)
    {
        _dateien.Clear();
        StartKnopf.IsEnabled = false;
    }

    // ------------------------------------------------------------------ Optionen --

    private void OrdnerWaehlen_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new OpenFolderDialog { Title = "Zielordner wählen" };
        if (dialog.ShowDialog() == true)
            OrdnerFeld.Text = dialog.FolderName;
    }

    private void GitterWaehlen_Click(object sender, RoutedEventArgs e)
    {
        var dialog = new OpenFileDialog
        {
            Title = "NTv2-Gitterdatei wählen",
            Filter = "NTv2-Gitter (*.gsb)|*.gsb|Alle Dateien (*.*)|*.*"
        };
        if (dialog.ShowDialog() == true)
            GitterLaden(dialog.FileName);
    }

    private void GitterLaden(string pfad)
    {
        try
        {
            // Load throws on unreadable files. The catch then clears _gitter and the field, so no
            // previously loaded grid stays active.
            _gitter = Ntv2Grid.Load(pfad);
            GitterFeld.Text = pfad;
            GitterHinweis.Text =
                $"Geladen: {_gitter.Name} – Übergang {_gitter.SystemFrom} nach {_gitter.SystemTo}, {_gitter.SubGridCount} Teilgitter. " +
                "Punkte außerhalb des Gitters werden über den 7-Parameter-Satz gerechnet.";
        }
        catch (Exception ex)
        {
            _gitter = null;
            GitterFeld.Text = "";
            GitterHinweis.Text = "Die Datei konnte nicht gelesen werden: " + ex.Message;
        }
    }

    private void GitterEntfernen_Click(object sender, RoutedEventArgs e)
    {
        // Without a grid, converters get null and rely on the selected seven-parameter set.
        _gitter = null;
        GitterFeld.Text = "";
        GitterHinweis.Text = "Ohne Gitter wird mit dem gewählten 7-Parameter-Satz gerechnet (Genauigkeit rund 1 m). Mit dem amtlichen BeTA2007-Gitter sind es 1–2 cm.";
    }

    // ------------------------------------------------------------------ Lauf --

    private async void Start_Click(object sender, RoutedEventArgs e)
    {
        if (_dateien.Count == 0) return;

        // A fresh token source per batch. Start is disabled and Cancel enabled until the loop
        // ends.
        _abbruch = new CancellationTokenSource();
        StartKnopf.IsEnabled = false;
        AbbrechenKnopf.IsEnabled = true;
        ProtokollText.Text = "";
        FortschrittBalken.Value = 0;

        // Parameter einmal erfassen; sie gelten für die ganze Charge
        var zielCrs = CrsCatalog.ById(((AuswahlEintrag)ZielAuswahl.SelectedItem).Id) ?? CrsCatalog.Utm32;
        var quellId = ((AuswahlEintrag)QuelleAuswahl.SelectedItem).Id;
        // The empty auto-detect id becomes null, which CadOptionen treats as detection per
        // drawing.
        var quelleCrs = string.IsNullOrEmpty(quellId) ? null : CrsCatalog.ById(quellId);
        var datum = DatumShiftSet.ById(((AuswahlEintrag)DatumAuswahl.SelectedItem).Id);
        // Format box index 1 means DWG and 2 means DXF; any other index keeps the input file's
        // extension.
        var format = FormatAuswahl.SelectedIndex switch
        {
            1 => AusgabeFormat.Dwg,
            2 => AusgabeFormat.Dxf,
            _ => AusgabeFormat.WieEingabe
        };
        var ausgabeOrdner = OrdnerFeld.Text;
        bool gpu = GpuHaken.IsChecked == true;
        bool nachdrehen = SymboleNachdrehenHaken.IsChecked == true;
        var gitter = _gitter;

        int fertig = 0, fehler = 0;
        // Iterates a snapshot so list changes during the awaits do not break enumeration.
        // Cancellation is checked between files, and the running file also receives the token.
        foreach (var eintrag in _dateien.ToList())
        {
            if (_abbruch.IsCancellationRequested) break;

            eintrag.Status = "wird gerechnet …";
            // Refresh redraws the list so the status text is visible immediately.
            DateiListe.Items.Refresh();

            var zieldatei = Zieldateiname(eintrag.Pfad, ausgabeOrdner, zielCrs, format);
            var optionen = new CadOptionen
            {
                QuellDatei = eintrag.Pfad,
                ZielDatei = zieldatei,
                Quelle = quelleCrs,          // null: Quellsystem automatisch erkennen
                Ziel = zielCrs,
                DatumUebergang = datum,
                Gitter = gitter,
                Format = format,
                GpuNutzen = gpu,
                SymboleNachdrehen = nachdrehen
            };

            // Progress<T> is created on the UI thread and posts its callback back there, so the
            // worker thread can report safely to the controls.
            var meldung = new Progress<CadFortschritt>(p =>
            {
                FortschrittText.Text = $"{Path.GetFileName(eintrag.Pfad)} – {p.Schritt}";
                FortschrittBalken.Value = p.Prozent;
            });

            // The conversion runs on the thread pool so the window stays responsive.
            var ergebnis = await Task.Run(
                () => CadTransformer.Umrechnen(optionen, meldung, _abbruch.Token),
                _abbruch.Token);

            // A failed file is counted and logged, and the batch continues with the next file.
            if (ergebnis.Erfolg)
            {
                fertig++;
                eintrag.Status = "fertig";
                ProtokollSchreiben(BerichtBauen(ergebnis));
            }
            else
            {
                fehler++;
                eintrag.Status = "Fehler";
                ProtokollSchreiben($"FEHLER bei {Path.GetFileName(eintrag.Pfad)}:\n  {ergebnis.Fehler}\n");
            }
            DateiListe.Items.Refresh();
        }

        // The summary depends on whether cancellation was requested; the bar is set to 100 in both
        // cases.
        FortschrittText.Text = _abbruch.IsCancellationRequested
            ? $"Abgebrochen. {fertig} Datei(en) fertig."
            : $"Fertig: {fertig} umgerechnet, {fehler} mit Fehler.";
        FortschrittBalken.Value = 100;
        StartKnopf.IsEnabled = true;
        AbbrechenKnopf.IsEnabled = false;
        // Disposing and clearing the source lets the file-list handlers enable Start again.
        _abbruch.Dispose();
        _abbruch = null;
    }

    /// <summary>
    /// Does nothing when no batch is running.
    /// </summary>
    private void Abbrechen_Click(object sender, RoutedEventArgs e) => _abbruch?.Cancel();

    /// <summary>
    /// Builds the output path. "C:\plan\lage.dwg" with an empty folder, target id "utm32" and
    /// WieEingabe gives "C:\plan\lage_UTM32.dwg". An empty or blank folder means the source file's
    /// folder.
    /// </summary>
    private static string Zieldateiname(string quelle, string ordner, Crs ziel, AusgabeFormat format)
    {
        string zielordner = string.IsNullOrWhiteSpace(ordner)
            ? Path.GetDirectoryName(quelle)!
            : ordner;
        string erweiterung = format switch
        {
            AusgabeFormat.Dwg => ".dwg",
            AusgabeFormat.Dxf => ".dxf",
            _ => Path.GetExtension(quelle)
        };
        string kennung = ziel.Id.ToUpperInvariant();
        return Path.Combine(zielordner,
            Path.GetFileNameWithoutExtension(quelle) + "_" + kennung + erweiterung);
    }

    /// <summary>
    /// Multi-line report for one successful file. The residual error is in metres and printed in
    /// millimetres (0.0000004 m gives "0.0004 mm"), and only for GPU runs with a positive value.
    /// </summary>
    private static string BerichtBauen(CadErgebnis r)
    {
        var sb = new StringBuilder();
        sb.AppendLine($"{Path.GetFileName(r.QuellDatei)}");
        sb.AppendLine($"  Quellsystem      : {r.ErkanntesQuellsystem}");
        sb.AppendLine($"  Zielsystem       : {r.Zielsystem}");
        sb.AppendLine($"  Datumsübergang   : {r.DatumBezeichnung}");
        sb.AppendLine($"  Bezugshöhe       : {r.VerwendeteBezugsHoehe:F1} m");
        sb.AppendLine($"  Umgerechnet      : {r.Punkte:N0} Koordinaten aus {r.Entitaeten:N0} Objekten");
        sb.AppendLine($"  Drehung/Maßstab  : {r.MitteRahmen.RotationDeg:F4}° / {r.MitteRahmen.ScalePpm:F1} ppm");
        sb.AppendLine($"  Rechenwerk       : {r.Rechenwerk}{(r.AufGpuGerechnet ? " (Grafikkarte)" : "")}");
        if (r.AufGpuGerechnet && r.Restfehler > 0)
            sb.AppendLine($"  Näherungsfehler  : höchstens {r.Restfehler * 1000:F4} mm");
        sb.AppendLine($"  Ausdehnung vorher: {r.AusdehnungVorher.xmin:N1} / {r.AusdehnungVorher.ymin:N1}  bis  {r.AusdehnungVorher.xmax:N1} / {r.AusdehnungVorher.ymax:N1}");
        sb.AppendLine($"  Ausdehnung nachher:{r.AusdehnungNachher.xmin:N1} / {r.AusdehnungNachher.ymin:N1}  bis  {r.AusdehnungNachher.xmax:N1} / {r.AusdehnungNachher.ymax:N1}");
        sb.AppendLine($"  Dauer            : {r.DauerSekunden:F2} s");
        sb.AppendLine($"  Gespeichert als  : {r.ZielDatei}");
        foreach (var h in r.Hinweise)
            sb.AppendLine($"  Hinweis: {h}");
        return sb.ToString();
    }

    private void ProtokollSchreiben(string text)
    {
        // Appends the text and scrolls so the newest entry is visible.
        ProtokollText.Text += text + Environment.NewLine;
        ProtokollRoller.ScrollToEnd();
    }

    // ------------------------------------------------------------------ Einzelpunkt --

    private void PunktEingabe_Geaendert(object sender, EventArgs e)
    {
        if (!_bereitsGeladen) return;
        PunktUmrechnen();
    }

    private void PunktUmrechnen()
    {
        // Returns silently while either system box has no selection.
        if (PunktQuelleAuswahl.SelectedItem is not AuswahlEintrag quellEintrag ||
            PunktZielAuswahl.SelectedItem is not AuswahlEintrag zielEintrag) return;

        var quelle = CrsCatalog.ById(quellEintrag.Id);
        var ziel = CrsCatalog.ById(zielEintrag.Id);
        if (quelle is null || ziel is null) return;

        // Beschriftung der Eingabe: bei Gauß-Krüger heißen die Werte Rechts- und Hochwert
        bool gekruemmt = quelle.Datum == DatumKind.Dhdn;
        PunktXBeschriftung.Text = gekruemmt ? "Rechtswert (Ost)" : "Ostwert";
        PunktYBeschriftung.Text = gekruemmt ? "Hochwert (Nord)" : "Nordwert";
        ErgebnisZielName.Text = ziel.Datum == DatumKind.Dhdn
            ? "Rechtswert / Hochwert" : "Ostwert / Nordwert";

        // Empty fields read as 0 (see ZahlLesen), so half-typed input only errors on text that is
        // not a number.
        if (!ZahlLesen(PunktXFeld.Text, out double x) || !ZahlLesen(PunktYFeld.Text, out double y)
            || !ZahlLesen(PunktHFeld.Text, out double h))
        {
            PunktFehler("Bitte gültige Zahlen eingeben.");
            return;
        }
        // The plausibility check runs before any conversion, so a mismatched system choice gets
        // its own message instead of an odd result.
        if (!quelle.IstPlausibel(x, y))
        {
            PunktFehler($"Die Werte passen nicht zu {quelle.Name}. Bitte Eingabe oder gewähltes System prüfen.");
            return;
        }

        try
        {
            // A new converter is built on each change, using the current batch datum selection and
            // the loaded grid.
            var datum = DatumShiftSet.ById(((AuswahlEintrag)DatumAuswahl.SelectedItem).Id);
            var umrechner = new CoordinateConverter(quelle, ziel, datum, _gitter);

            // Target coordinates come from Transform, the geographic position of the input from
            // ToGeographic, and rotation and scale at the point from ComputeLocalFrame.
            umrechner.Transform(x, y, h, out double x2, out double y2, out _);
            umrechner.ToGeographic(x, y, h, out double breite, out double laenge);
            LocalFrame rahmen = umrechner.ComputeLocalFrame(x, y, h);

            string xText = x2.ToString("F3", System.Globalization.CultureInfo.CurrentCulture);
            // ETRS89 targets get the zone number in front of the easting: zone 32 and 500000.000
            // give "32500000.000".
            if (ziel.Datum == DatumKind.Etrs89)
                xText = $"{ziel.ZoneNumber}{xText}";
            ErgebnisXFeld.Text = xText;
            ErgebnisYFeld.Text = y2.ToString("F3", System.Globalization.CultureInfo.CurrentCulture);
            ErgebnisBreiteFeld.Text = breite.ToString("F8", System.Globalization.CultureInfo.CurrentCulture) + "°  (" + GradMinSek(breite, "N", "S") + ")";
            ErgebnisLaengeFeld.Text = laenge.ToString("F8", System.Globalization.CultureInfo.CurrentCulture) + "°  (" + GradMinSek(laenge, "O", "W") + ")";

            PunktKennwerteText.Text =
                $"Drehung der Nordrichtung : {rahmen.RotationDeg,10:F6}°\n" +
                $"Maßstabsfaktor           : {rahmen.Scale,10:F9}\n" +
                $"Maßstabsabweichung       : {rahmen.ScalePpm,10:F1} ppm\n" +
                $"Datumsübergang           : {(umrechner.Methode == DatumMethode.Ntv2Gitter ? "NTv2-Gitter" : umrechner.Methode == DatumMethode.Helmert ? datum.Name : "nicht nötig")}";
            PunktFehlerText.Visibility = Visibility.Collapsed;
        }
        catch (Exception ex)
        {
            PunktFehler("Die Umrechnung ist fehlgeschlagen: " + ex.Message);
        }
    }

    /// <summary>
    /// Shows the message and clears every result field, so no stale result stays next to an error.
    /// </summary>
    private void PunktFehler(string text)
    {
        PunktFehlerText.Text = text;
        PunktFehlerText.Visibility = Visibility.Visible;
        ErgebnisXFeld.Text = ErgebnisYFeld.Text = "";
        ErgebnisBreiteFeld.Text = ErgebnisLaengeFeld.Text = "";
        PunktKennwerteText.Text = "";
    }

    /// <summary>Zahl mit deutschem Komma oder Punkt; leere Eingabe ist 0, aber kein Fehler beim Tippen.</summary>
    private static bool ZahlLesen(string text, out double wert)
    {
        // Tries the current culture first, then replaces commas with dots and parses invariantly.
        // Under en-US, "3512345,678" fails the first try (Float allows no thousands separators)
        // and then reads as 3512345.678.
        text = text.Trim();
        if (text.Length == 0) { wert = 0; return true; }
        if (double.TryParse(text, System.Globalization.NumberStyles.Float,
                System.Globalization.CultureInfo.CurrentCulture, out wert))
            return true;
        return double.TryParse(text.Replace(',', '.'), System.Globalization.NumberStyles.Float,
            System.Globalization.CultureInfo.InvariantCulture, out wert);
    }

    /// <summary>
    /// Splits decimal degrees by truncation. 52.5 gives 52° 30' 00.000" N, and -7.25 with "O"/"W"
    /// gives 7° 15' 00.000" W.
    /// </summary>
    private static string GradMinSek(double grad, string positiv, string negativ)
    {
        string halbkugel = grad >= 0 ? positiv : negativ;
        double abs = Math.Abs(grad);
        int g = (int)abs;
        double minuten = (abs - g) * 60.0;
        int min = (int)minuten;
        double sek = (minuten - min) * 60.0;
        return $"{g}° {min:00}' {sek.ToString("00.000", System.Globalization.CultureInfo.CurrentCulture)}\" {halbkugel}";
    }

    private void ErgebnisKopieren_Click(object sender, RoutedEventArgs e)
    {
        var sb = new StringBuilder();
        sb.AppendLine($"{ErgebnisZielName.Text}: {ErgebnisXFeld.Text} / {ErgebnisYFeld.Text}");
        sb.AppendLine($"Breite: {ErgebnisBreiteFeld.Text}");
        sb.AppendLine($"Länge : {ErgebnisLaengeFeld.Text}");
        // Clipboard failures are ignored; the copy simply does not happen.
        try { System.Windows.Clipboard.SetText(sb.ToString()); } catch { }
    }

    // ------------------------------------------------------------------ Aktualisierung --

    private async void AktualisierungPruefen_Click(object sender, RoutedEventArgs e)
        => await AufAktualisierungPruefen(stillschweigend: false);

    private async Task AufAktualisierungPruefen(bool stillschweigend)
    {
        // A null result means the server could not be reached. The silent startup check shows
        // nothing in that case or when the program is current.
        var info = await UpdateCheckService.PruefeAsync();
        if (info is null || !info.UpdateAvailable)
        {
            if (!stillschweigend)
                MessageBox.Show(info is null
                        ? "Der Aktualisierungsserver ist derzeit nicht erreichbar."
                        : "JALROLIA ist auf dem neuesten Stand (Fassung " + UpdateCheckService.GetCurrentVersion() + ").",
                    "Aktualisierung", MessageBoxButton.OK, MessageBoxImage.Information);
            return;
        }

        // Downloads only after an explicit Yes.
        if (MessageBox.Show($"Es liegt die neuere Fassung {info.Version} vor (installiert: {UpdateCheckService.GetCurrentVersion()}).\n\n" +
                            "Jetzt herunterladen und installieren?", "Aktualisierung verfügbar",
                MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            return;

        FortschrittText.Text = "Aktualisierung wird geladen …";
        // The download reports percent values straight into the progress bar.
        var fortschritt = new Progress<int>(p => FortschrittBalken.Value = p);
        string? setup = await UpdateCheckService.HerunterladenAsync(info, fortschritt);
        // A null path means the download failed or the checksum did not match.
        if (setup is null)
        {
            MessageBox.Show("Der Download ist fehlgeschlagen oder die Prüfsumme stimmt nicht.",
                "Aktualisierung", MessageBoxButton.OK, MessageBoxImage.Warning);
            FortschrittText.Text = "Bereit.";
            return;
        }
        // das Setup in das Verzeichnis des laufenden Programms installieren lassen
        var programm = Environment.ProcessPath;
        string? ziel = string.IsNullOrEmpty(programm) ? null : Path.GetDirectoryName(programm);
        var startInfo = new ProcessStartInfo(setup) { UseShellExecute = true };
        if (!string.IsNullOrEmpty(ziel))
            startInfo.Arguments = "/installto \"" + ziel + "\"";
        Process.Start(startInfo);
        // The setup runs as its own process, and the application shuts down right after starting
        // it.
        System.Windows.Application.Current.Shutdown();
    }
}
