/*
 * Reads a DXF or DWG drawing, collects every coordinate of the model-space entities (plus the
 * contents of dimension blocks inserted at the origin) in a first pass, transforms the plausible
 * ones in one batch and writes all of them back in a second pass in the same order. Between the
 * passes the source system is taken from the options or detected from the median easting. Points
 * not plausible for that system stay unchanged, and every transformed point uses one shared
 * reference height. Nachfuehren then turns and scales symbols, texts and hatches with a local
 * frame near each entity before the file is written. Errors and cancellation come back as an
 * unsuccessful CadErgebnis.
 */
using ACadSharp;
using ACadSharp.Entities;
using ACadSharp.IO;
using ACadSharp.Tables;

using JalroLia.Core.Geodesy;
using JalroLia.Core.Gpu;

using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.IO;

using System.Linq;
using System.Threading;

using CSMath;

namespace JalroLia.Core.Cad;

/// <summary>
/// Rechnet die Koordinaten der Zeichnung ins Zielsystem um.
///
/// Die <b>Geometrie</b> (Koordinaten, Linien, Maßpunkte, Hatch-Grenzen)
/// wird punktweise umgerechnet.  <b>Symbole, Texte und Schraffuren</b> werden
/// je nach Lage ihres ersten Punktes mit dem <i>lokalen</i> Rahmen
/// (Drehung und Maßstab) ausgerichtet.
///
/// Bemaßungen enthalten ihren Maßwert nicht in der Koordinate; in der Zeichnung
/// bleibt daher der <i>ursprüngliche</i> Wert stehen, worauf ein Hinweis
/// aufmerksam macht.
/// </summary>
public static class CadTransformer
{
    // ------------------------------------------------------------------
    //  Öffentlicher Einstieg
    // ------------------------------------------------------------------
    public static CadErgebnis Umrechnen(CadOptionen opt,
        IProgress<CadFortschritt>? fortschritt = null,
        CancellationToken abbruch = default)
    {
        // Started before the try so that failed and cancelled results also report the time spent
        // up to that point.
        var uhr = Stopwatch.StartNew();
        try
        {
            // Every exception from the whole run ends up here as a failed result. This includes
            // the point-count mismatch thrown by Ausfuehren.
            return Ausfuehren(opt, fortschritt, abbruch, uhr);
        }
        catch (OperationCanceledException)
        {
            // This handler must stay before the general Exception handler, because
            // OperationCanceledException is also an Exception and would otherwise be reported as
            // an ordinary error.
            return new CadErgebnis
            {
                Erfolg = false, Fehler = "Die Umrechnung wurde abgebrochen.",
                QuellDatei = opt.QuellDatei, DauerSekunden = uhr.Elapsed.TotalSeconds
            };
        }
        catch (Exception ex)
        {
            return new CadErgebnis
            {
                Erfolg = false, Fehler = $"{ex.GetType().Name}: {ex.Message}",
                QuellDatei = opt.QuellDatei, DauerSekunden = uhr.Elapsed.TotalSeconds
            };
        }
    }

    /// <summary>
    /// Order matters: collect points, choose source, transform, write back, then adjust rotation
    /// and scale, then save. Nachfuehren relies on the first-point indices and the untouched source
    /// copies made earlier.
    /// </summary>
    private static CadErgebnis Ausfuehren(CadOptionen opt,
        IProgress<CadFortschritt>? fortschritt, CancellationToken abbruch, Stopwatch uhr)
    {
        // When no progress receiver is given, reports are silently dropped.
        void Bericht(string schritt, int prozent) => fortschritt?.Report(new CadFortschritt(schritt, prozent));

        // --- Einlesen ------------------------------------------------
        Bericht("Zeichnung wird gelesen …", 5);
        // Only a ".dxf" extension, in any case, selects the DXF reader. Every other extension, and
        // a missing one, goes to DwgReader.
        var dxf = Path.GetExtension(opt.QuellDatei).Equals(".dxf", StringComparison.OrdinalIgnoreCase);
        CadDocument doc = dxf
            ? DxfReader.Read(opt.QuellDatei)
            : DwgReader.Read(opt.QuellDatei);
        // Cancellation is checked only at a few points: after reading and after the batch
        // transform.
        abbruch.ThrowIfCancellationRequested();

        // Block-Inhalte aller Bemaßungen einsammeln.
        var entitaeten = new List<Entity>(doc.ModelSpace.Entities);
        // bloecke counts appended dimension blocks, and uebersprungen counts distinct blocks not
        // inserted at the origin.
        int bemassungen = 0, bloecke = 0, uebersprungen = 0;
        // A block shared by several dimensions is handled once. Otherwise its points would be
        // collected and transformed twice.
        var bekannteBloecke = new HashSet<BlockRecord>();
        foreach (var ent in doc.ModelSpace.Entities)
            if (ent is Dimension dim)
            {
                bemassungen++;
                if (dim.Block is { } blk && bekannteBloecke.Add(blk))
                {
                    // Block contents are only appended when the dimension sits at the origin.
                    // There, block coordinates and drawing coordinates coincide, so the same point
                    // transform applies to them.
                    if (IstImNullpunkt(dim)) { entitaeten.AddRange(blk.Entities); bloecke++; }
                    else uebersprungen++;
                }
            }

        // --- Koordinaten sammeln -------------------------------------
        Bericht("Koordinaten werden eingelesen …", 15);
        // Initial capacity of 65,536 per axis, so typical drawings need few regrowths.
        var xs = new List<double>(1 << 16);
        var ys = new List<double>(1 << 16);
        var zs = new List<double>(1 << 16);
        // ersterPunkt[i] is the index of entity i's first point. An entity that yields no points
        // gets the same value as the next entity, which Nachfuehren uses to detect it.
        var ersterPunkt = new int[entitaeten.Count];
        // Records each visited point and returns it unchanged, so this pass only reads.
        var filter = new PunktFilter(p =>
        {
            xs.Add(p.X); ys.Add(p.Y); zs.Add(p.Z);
            return p;
        });
        for (int i = 0; i < entitaeten.Count; i++)
        {
            ersterPunkt[i] = xs.Count;
            PunktDurchlauf.Ausfuehren(entitaeten[i], filter);
        }

        int n = xs.Count;
        // Without any coordinates nothing is written and the run ends here as a failure.
        if (n == 0)
            return new CadErgebnis
            {
                Erfolg = false, QuellDatei = opt.QuellDatei, Entitaeten = entitaeten.Count,
                Fehler = "Die Zeichnung enthält im Modellbereich keine umrechenbaren Koordinaten.",
                DauerSekunden = uhr.Elapsed.TotalSeconds
            };

        var xArr = xs.ToArray(); var yArr = ys.ToArray(); var zArr = zs.ToArray();
        var hinweise = new List<string>();
        // The extent over all points appears in the error messages below. It is recomputed at 181
        // over the plausible points only.
        var vorher = Ausdehnung(xArr, yArr);

        // --- Quellsystem ---------------------------------------------
        Crs? quelle = opt.Quelle;
        // Without a preset source system, the system is detected. If detection fails, the run
        // stops with a message showing the value range found.
        if (quelle is null)
        {
            // Automatisch anhand des Medians der Koordinaten.
            quelle = ZoneErkennen(xArr, yArr, hinweise);
            if (quelle is null)
            {
                return new CadErgebnis
                {
                    Erfolg = false, QuellDatei = opt.QuellDatei, Entitaeten = entitaeten.Count,
                    Punkte = n, AusdehnungVorher = vorher,
                    Fehler = "Das Quellsystem konnte aus den Koordinaten nicht sicher erkannt werden. " +
                             "Bitte im Programm ein Quellsystem auswählen.\n\n" +
                             $"Vorhandener Wertebereich: Rechtswert {vorher.xmin:N0} bis {vorher.xmax:N0}, " +
                             $"Hochwert {vorher.ymin:N0} bis {vorher.ymax:N0}.",
                    DauerSekunden = uhr.Elapsed.TotalSeconds
                };
            }
        }

        // Compared by Id only. The transform still runs in this case, but symbol adjustment is
        // skipped at 221.
        if (quelle.Id == opt.Ziel.Id)
            hinweise.Add("Quell- und Zielsystem sind identisch – die Koordinaten bleiben unverändert.");

        var conv = new CoordinateConverter(quelle, opt.Ziel, opt.DatumUebergang, opt.Gitter);
        // Disposed when the method ends, including when it throws.
        using var batch = new BatchTransformer(conv, opt.GpuNutzen);

        // --- Punkte filtern und umrechnen ----------------------------
        // Nicht zum Quellsystem passende Platzhalter (Koordinaten im Nullpunkt
        // oder außerhalb des Zonenstreifens) werden unverändert übernommen.
        var xQuelle = (double[])xArr.Clone();
        // Copies of the source positions. xArr and yArr are overwritten at 196, but Nachfuehren
        // still needs the original positions to pick each entity's local frame.
        var yQuelle = (double[])yArr.Clone();
        var plausibel = new bool[n];
        int dazu = 0;
        // dazu counts the points that will be transformed. When it is zero, the source system
        // clearly does not fit, and the run fails.
        for (int i = 0; i < n; i++) { plausibel[i] = quelle.IstPlausibel(xArr[i], yArr[i]); if (plausibel[i]) dazu++; }
        if (dazu == 0)
        {
            return new CadErgebnis
            {
                Erfolg = false, QuellDatei = opt.QuellDatei, ErkanntesQuellsystem = quelle,
                Entitaeten = entitaeten.Count, Punkte = n, AusdehnungVorher = vorher,
                Fehler = $"Keine der {n:N0} Koordinaten passt zu {quelle.Name}. " +
                         "Vermutlich ist das falsche Quellsystem gewählt.",
                DauerSekunden = uhr.Elapsed.TotalSeconds
            };
        }
        // Partial mismatch is only a note, because placeholders at the origin or insets are
        // expected.
        if (dazu < n)
            hinweise.Add($"{n - dazu:N0} von {n:N0} Punkten liegen außerhalb des " +
                         $"Wertebereichs von {quelle.Name} (z.B. Platzhalter im Nullpunkt oder " +
                         "Beipläne neben der Karte). Sie wurden unverändert übernommen.");

        // Kompaktierter Batch nur aus den umzurechnenden Punkten.
        var zuRechnen = new int[dazu];
        var xIn = new double[dazu]; var yIn = new double[dazu]; var zIn = new double[dazu];
        // Packs plausible points densely. For example, plausibel = [true, false, true] gives
        // zuRechnen = [0, 2] and xIn = [x0, x2], so zuRechnen maps batch slots back to full
        // indices.
        for (int i = 0, j = 0; i < n; i++)
            if (plausibel[i]) { zuRechnen[j] = i; xIn[j] = xArr[i]; yIn[j] = yArr[i]; zIn[j] = zArr[i]; j++; }
        vorher = Ausdehnung(xIn, yIn);

        // Centre of the bounding box of plausible points, not their mean. It is used for the
        // fallback frame and the dimension note.
        double mitteX = 0.5 * (vorher.xmin + vorher.xmax);
        double mitteY = 0.5 * (vorher.ymin + vorher.ymax);
        // Bezugshöhe: Median der in der Zeichnung enthaltenen Höhen (Z-Koordinaten).
        // Ein manuell gesetzter Wert (opt.BezugsHoehe) hat Vorrang.
        double bezugsHoehe = opt.BezugsHoehe ?? MedianHoehe(zIn, dazu);
        // Every batch height is replaced by the reference height. zArr itself is never changed, so
        // the heights written back into the drawing are the original ones.
        Array.Fill(zIn, bezugsHoehe, 0, dazu);
        Bericht($"{dazu:N0} Koordinaten werden umgerechnet ({batch.GeraeteName}) …", 35);
        // Results are read back from xIn and yIn. The returned mode tells whether the GPU was
        // used.
        var modus = batch.Transform(xIn, yIn, zIn, dazu);
        abbruch.ThrowIfCancellationRequested();

        // Einsetzen.
        for (int i = 0; i < dazu; i++)
        {
            // Scatter back through zuRechnen. Indices of non-plausible points keep their source
            // values.
            xArr[zuRechnen[i]] = xIn[i];
            yArr[zuRechnen[i]] = yIn[i];
        }

        var gpuHinweis = batch.GpuHinweis;
        if (gpuHinweis is not null) hinweise.Add(gpuHinweis);
        // Counted by the converter during the batch, so it can only be read after Transform.
        if (conv.PunkteAusserhalbGitter > 0)
            hinweise.Add($"{conv.PunkteAusserhalbGitter:N0} Punkte lagen außerhalb des NTv2-Gitters und " +
                         "wurden über den 7-Parameter-Satz gerechnet.");

        // --- Koordinaten in die Zeichnung zurückschreiben ------------
        Bericht("Umgerechnete Koordinaten werden eingesetzt …", 60);
        // Running read index shared with the closure. It must start at zero for the second pass.
        int lese = 0;
        // The second pass has to visit exactly the same points in the same order as the first
        // pass. Each visited point is replaced by the value at the same index.
        PunktDurchlauf.Ausfuehren(entitaeten, new PunktFilter(_ =>
        {
            var neu = new XYZ(xArr[lese], yArr[lese], zArr[lese]);
            lese++;
            return neu;
        }));
        // A count mismatch throws before anything is written, so no partly wrong file is produced.
        if (lese != n)
            throw new InvalidOperationException(
                $"Die Zeichnung hat sich zwischen den beiden Durchläufen verändert ({lese} statt {n} Punkte).");

        // --- Drehung/Maßstab an Einfügepunkten ------------------------
        var mitteR = conv.ComputeLocalFrame(mitteX, mitteY, bezugsHoehe);
        // Skipped when source and target are identical, or when the option is off. Positions were
        // already moved in either case.
        bool symboleNachdrehen = opt.SymboleNachdrehen && quelle.Id != opt.Ziel.Id;
        if (symboleNachdrehen)
        {
            Bericht("Symbole, Texte und Schraffuren werden ausgerichtet …", 80);
            Nachfuehren(entitaeten, ersterPunkt, xQuelle, yQuelle, plausibel, conv,
                mitteR, bezugsHoehe);
        }

        // --- Schreiben -----------------------------------------------
        Bericht("Zeichnung wird geschrieben …", 90);
        // An explicit Dxf gives DXF, and an explicit Dwg gives DWG. Any other format follows the
        // input, so a .dxf source with neither setting is written as DXF.
        var schreibeDxf = opt.Format == AusgabeFormat.Dxf
            || opt.Format != AusgabeFormat.Dwg && dxf;
        // GetFullPath makes a bare file name resolve to a directory, so GetDirectoryName returns a
        // usable path.
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(opt.ZielDatei))!);
        if (schreibeDxf) DxfWriter.Write(opt.ZielDatei, doc);
        else DwgWriter.Write(opt.ZielDatei, doc);

        // The ppm value comes from the centre frame only, as a rough size of the gap between
        // displayed and grid lengths.
        if (bemassungen > 0)
            hinweise.Add($"Die Zeichnung enthält {bemassungen} Bemaßungen. Ihre Geometrie wurde mit " +
                         "umgerechnet; die angezeigten Maßzahlen stammen jedoch aus der Zeichnung und " +
                         "geben weiterhin die ursprünglichen Strecken an. UTM-Gitterstrecken sind rund " +
                         $"{Math.Abs(mitteR.ScalePpm):F0} ppm kürzer bzw. länger – Maßzahlen bitte prüfen.");
        if (uebersprungen > 0)
            hinweise.Add($"{uebersprungen} Bemaßungsblöcke sind nicht im Nullpunkt eingefügt und " +
                         "wurden übersprungen; diese Bemaßungen bitte im Zeichenprogramm neu erzeugen.");

        Bericht("Fertig.", 100);
        // Punkte reports only the transformed points (dazu), not all n. The extent after
        // transformation is taken from the packed batch arrays.
        return new CadErgebnis
        {
            Erfolg = true,
            QuellDatei = opt.QuellDatei,
            ZielDatei = opt.ZielDatei,
            ErkanntesQuellsystem = quelle,
            Zielsystem = opt.Ziel,
            DatumMethode = conv.Methode,
            DatumBezeichnung = conv.Methode switch
            {
                DatumMethode.Helmert => opt.DatumUebergang.Name,
                DatumMethode.Ntv2Gitter => $"NTv2-Gitter {opt.Gitter.Name}",
                _ => "kein Datumsübergang nötig"
            },
            Entitaeten = entitaeten.Count,
            Punkte = dazu,
            Bemassungen = bemassungen,
            BemassungsbloeckeUmgerechnet = bloecke,
            Rechenwerk = batch.GeraeteName,
            AufGpuGerechnet = modus == RechenModus.Gpu,
            Restfehler = batch.LetzterRestfehler,
            MitteRahmen = mitteR,
            VerwendeteBezugsHoehe = bezugsHoehe,
            AusdehnungVorher = vorher,
            AusdehnungNachher = Ausdehnung(xIn, yIn),
            DauerSekunden = uhr.Elapsed.TotalSeconds
        }.MitHinweisen(hinweise);
    }

    // ------------------------------------------------------------------
    //  Bemaßungsblöcke
    // ------------------------------------------------------------------
    private static bool IstImNullpunkt(Dimension d)
        => Math.Abs(d.InsertionPoint.X) < 1e-9 && Math.Abs(d.InsertionPoint.Y) < 1e-9
        && Math.Abs(d.InsertionPoint.Z) < 1e-9;

    // ------------------------------------------------------------------
    //  Zonenerkennung
    // ------------------------------------------------------------------
    private static Crs? ZoneErkennen(double[] xs, double[] ys, List<string> hinweise)
    {
        // Median des Rechtswerts.
        var sortiert = (double[])xs.Clone();
        // Sorting a copy leaves the caller's array order intact. The point order must match the
        // entity walk.
        Array.Sort(sortiert);
        // For an even count, this takes the upper middle. With 4 values it uses index 2.
        double medianX = sortiert[sortiert.Length / 2];
        // When the median easting matches no zone, detection fails and the caller stops with a
        // request to choose a system.
        var crs = CrsCatalog.ErkenneGkZone(medianX);
        if (crs is null) return null;

        // Plausibilitätsprüfung am Hochwert.
        var yS = (double[])ys.Clone();
        Array.Sort(yS);
        double medianY = yS[yS.Length / 2];
        // An unusual northing only adds a warning; the detected zone is still returned.
        if (medianY < 5_000_000 || medianY > 6_200_000)
            hinweise.Add($"Der mittlere Hochwert ({medianY:N0}) liegt außerhalb des für Deutschland " +
                         "üblichen Bereichs – bitte das erkannte Quellsystem prüfen.");

        // Zusätzliche Plausibilität: Anteil der Punkte in der erkannten Zone.
        int passend = xs.Count(x => CrsCatalog.ErkenneGkZone(x)?.ZoneNumber == crs.ZoneNumber);
        // 98 % threshold. With 1,000 points of which 975 match, the note reports 97.5 %, but the
        // zone is still used.
        if (passend < xs.Length * 0.98)
            hinweise.Add($"Nur {passend * 100.0 / xs.Length:F1} % der Koordinaten passen zu {crs.Name}. " +
                         "Die Zeichnung enthält offenbar Geometrie außerhalb des Streifens – das Ergebnis bitte stichprobenartig prüfen.");
        return crs;
    }

    // ------------------------------------------------------------------
    //  Nachführen der Drehwinkel; lokaler Rahmen je Entität
    // ------------------------------------------------------------------
    /// <param name="ersterPunkt">Index des ersten Punkts je Entität.</param>
    private static void Nachfuehren(
        List<Entity> entitaeten, int[] ersterPunkt,
        double[] xQuelle, double[] yQuelle, bool[] istPlausibel,
        CoordinateConverter conv, LocalFrame mitte, double bezugsHoehe)
    {
        // Lokale Rahmen je 1-km-Zelle zwischenspeichern: in einer
        // Zeichnung liegen Symbole oft dicht zusammen,
        // eine eigene Rechnung pro Element wäre unnötig.
        var zwischenspeicher = new Dictionary<(long, long), LocalFrame>();
        // Frames are cached per 1-km cell and evaluated at the cell's whole-kilometre point. For
        // example, x = 3,512,499 rounds to cell 3512, and the frame is computed at 3,512,000.
        LocalFrame RahmenBei(double x, double y)
        {
            // Math.Round uses banker's rounding, so an exact .5 km goes to the even cell. Either
            // way it stays within about 500 m.
            var zelle = ((long)Math.Round(x / 1000.0), (long)Math.Round(y / 1000.0));
            if (zwischenspeicher.TryGetValue(zelle, out var r)) return r;
            var neu = conv.ComputeLocalFrame(zelle.Item1 * 1000.0, zelle.Item2 * 1000.0, bezugsHoehe);
            zwischenspeicher[zelle] = neu;
            return neu;
        }

        for (int i = 0; i < entitaeten.Count; i++)
        {
            var ent = entitaeten[i];
            int erster = ersterPunkt[i];
            // Uses the entity's own first source point only when the entity contributed a point
            // and that point was plausible. That holds when its first index is below the next
            // entity's index, or below the array length for the last entity. Otherwise the
            // drawing-centre frame applies.
            var r = (erster < xQuelle.Length && (i + 1 >= ersterPunkt.Length || erster < ersterPunkt[i + 1]) && istPlausibel[erster])
                ? RahmenBei(xQuelle[erster], yQuelle[erster]) : mitte;
            // A negative turning sense, as with mirrored objects, needs the rotation applied the
            // other way round.
            if (PunktDurchlauf.DrehSinn(ent) < 0)
                r = r with { RotationRad = -r.RotationRad };

            switch (ent)
            {
                case Insert ins:                          // Blöcke/Symbole
                    // The insertion point was already moved. Here only the orientation and the X
                    // and Y scale follow the local frame.
                    ins.Rotation += r.RotationRad;
                    ins.XScale *= r.Scale;
                    ins.YScale *= r.Scale;
                    break;

                case MText mt:                            // Mehrzeiliger Text
                    // AlignmentPoint is treated as a direction here: it is rotated about the
                    // origin, not moved.
                    mt.AlignmentPoint = VektorDrehen(mt.AlignmentPoint, r.RotationRad);
                    mt.Height *= r.Scale;
                    mt.RectangleWidth *= r.Scale;
                    mt.RectangleHeight *= r.Scale;
                    break;

                case TextEntity te:                       // Text / Attribut
                    te.Rotation += r.RotationRad;
                    te.Height *= r.Scale;
                    break;

                case Arc arc:
                    arc.Radius *= r.Scale;
                    // Both angles shift by the same amount, so the arc's sweep stays the same.
                    arc.StartAngle += r.RotationRad;
                    arc.EndAngle += r.RotationRad;
                    break;

                case Circle c:
                    c.Radius *= r.Scale;
                    break;

                case Ellipse el:
                    // Only the major-axis vector changes. Since the ratio is kept, the minor axis
                    // scales along with it.
                    el.MajorAxisEndPoint = VektorDrehenUndSkalieren(el.MajorAxisEndPoint, r);
                    break;

                case Hatch hat:
                    hat.PatternAngle += r.RotationRad;
                    hat.PatternScale *= r.Scale;
                    // The pattern's angle and scale follow the frame, and curved boundary edges
                    // are adjusted as well.
                    foreach (var pfad in hat.Paths)
                        foreach (var kante in pfad.Edges)
                            HatchkanteNachfuehren(kante, r);
                    break;

                case Spline sp:
                    sp.StartTangent = VektorDrehen(sp.StartTangent, r.RotationRad);
                    sp.EndTangent = VektorDrehen(sp.EndTangent, r.RotationRad);
                    break;

                case XLine xl:
                    xl.Direction = VektorDrehen(xl.Direction, r.RotationRad);
                    break;
                case Ray ray:
                    ray.Direction = VektorDrehen(ray.Direction, r.RotationRad);
                    break;

                case Shape sh:                            // SHX-Form
                    sh.Rotation += r.RotationRad;
                    sh.Size *= r.Scale;
                    break;

                case MLine ml:
                    ml.ScaleFactor *= r.Scale;
                    break;

                case Leader ld:
                    ld.TextHeight *= r.Scale;
                    break;

                case MultiLeader mld:
                    mld.BlockContentRotation += r.RotationRad;
                    mld.ArrowheadSize *= r.Scale;
                    mld.LandingDistance *= r.Scale;
                    break;

                case CadWipeoutBase wo:
                    wo.UVector = VektorDrehenUndSkalieren(wo.UVector, r);
                    wo.VVector = VektorDrehenUndSkalieren(wo.VVector, r);
                    break;

                // Only the orientation changes. The displayed measurement stays at its original
                // value, which the note at 237 points out.
                case Dimension dim:                       // Drehung des Anzeigetexts
                    dim.TextRotation += r.RotationRad;
                    dim.HorizontalDirection += r.RotationRad;
                    break;

                    // Übrige Objekte bleiben unverändert.
            }
        }
    }

    /// <summary>
    /// Only arc and ellipse edges carry an angle or size. Other edge kinds are left unchanged here.
    /// </summary>
    private static void HatchkanteNachfuehren(Hatch.BoundaryPath.Edge kante, LocalFrame r)
    {
        switch (kante)
        {
            case Hatch.BoundaryPath.Arc a:
                a.Radius *= r.Scale;
                a.StartAngle += r.RotationRad;
                a.EndAngle += r.RotationRad;
                break;
            case Hatch.BoundaryPath.Ellipse el:
                var endpunkt = VektorDrehenUndSkalieren(
                    new XYZ(el.MajorAxisEndPoint.X, el.MajorAxisEndPoint.Y, 0), r);
                // Hatch ellipse axes are 2D, so the Z added for the rotation is dropped again.
                el.MajorAxisEndPoint = new XY(endpunkt.X, endpunkt.Y);
                break;
        }
    }

    private static XYZ VektorDrehen(XYZ v, double winkel)
    {
        // Counterclockwise rotation in the XY plane that keeps Z. For example, (1, 0) turned by
        // π/2 gives (0, 1).
        double c = Math.Cos(winkel), s = Math.Sin(winkel);
        return new XYZ(v.X * c - v.Y * s, v.X * s + v.Y * c, v.Z);
    }

    private static XYZ VektorDrehenUndSkalieren(XYZ v, LocalFrame r)
    {
        // Rotates first, then scales X and Y by the same factor, so the vector's length grows by
        // the scale and Z stays the same.
        var d = VektorDrehen(v, r.RotationRad);
        return new XYZ(d.X * r.Scale, d.Y * r.Scale, d.Z);
    }

    /// <summary>Median der Z-Koordinaten im gängigen Höhenbereich (ohne 0);
    /// gibt es keine, gilt 0.</summary>
    private static double MedianHoehe(double[] zs, int anzahl)
    {
        // Keeps finite heights strictly between -500 and 9000 and drops values near zero. For
        // example, [0, 5, 100, 120, 20000] keeps [5, 100, 120], and the median is 100.
        var tmp = new List<double>(anzahl);
        for (int i = 0; i < anzahl; i++)
            if (double.IsFinite(zs[i]) && zs[i] > -500 && zs[i] < 9000
                && Math.Abs(zs[i]) > 1e-9) tmp.Add(zs[i]);
        if (tmp.Count == 0) return 0;
        tmp.Sort();
        // For an even count, this takes the upper middle value, as in the zone detection.
        return tmp[tmp.Count / 2];
    }

    private static (double xmin, double ymin, double xmax, double ymax) Ausdehnung(double[] xs, double[] ys)
    {
        // Empty input would return the start values unchanged. Callers only pass arrays with at
        // least one point.
        double xmin = double.MaxValue, ymin = double.MaxValue, xmax = double.MinValue, ymax = double.MinValue;
        for (int i = 0; i < xs.Length; i++)
        {
            if (xs[i] < xmin) xmin = xs[i];
            if (xs[i] > xmax) xmax = xs[i];
            if (ys[i] < ymin) ymin = ys[i];
            if (ys[i] > ymax) ymax = ys[i];
        }
        return (xmin, ymin, xmax, ymax);
    }

    /// <summary>
    /// Appends the notes and returns the same instance, so it can follow an object initializer
    /// directly.
    /// </summary>
    private static CadErgebnis MitHinweisen(this CadErgebnis e, List<string> hinweise)
    { e.Hinweise.AddRange(hinweise); return e; }
}
