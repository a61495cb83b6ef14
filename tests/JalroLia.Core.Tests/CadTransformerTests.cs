/*
 * Runs the CAD transformer end to end on small DXF drawings written by hand into a temporary
 * folder, then reads the output back. It checks coordinates, rotations and scales. Each drawing
 * holds only a BLOCKS and an ENTITIES section. Expected values come from a reference converter and
 * the local frame it computes at the first test point, so entities placed near that point must
 * turn and scale with that frame. A theory covers drawings that must fail and matches part of the
 * error text.
 */
using System.Globalization;
using ACadSharp.Entities;
using ACadSharp.IO;
using CSMath;
using JalroLia.Core.Cad;
using JalroLia.Core.Geodesy;
using Xunit;

namespace JalroLia.Core.Tests;

public class CadTransformerTests : IDisposable
{
    /// <summary>
    /// xUnit creates one instance per test, so each test gets its own folder, which Dispose removes
    /// with its contents.
    /// </summary>
    private readonly DirectoryInfo _ordner = Directory.CreateTempSubdirectory("jalrolia-cad-");

    public void Dispose() => _ordner.Delete(true);

    /// <summary>Ein DXF-Datensatz aus Typ und Gruppenpaaren (Code, Wert, Code, Wert …).</summary>
    private static string E(string typ, params object[] paare)
        => $"0\n{typ}\n" + string.Concat(paare.Chunk(2).Select(p => $"{p[0]}\n{Convert.ToString(p[1], CultureInfo.InvariantCulture)}\n"));

    /// <summary>
    /// Writes a minimal DXF file: a BLOCKS section with any block definitions, then an ENTITIES
    /// section, then EOF, with no header or tables.
    /// </summary>
    private string Datei(string name, string entitaeten, string bloecke = "")
    {
        var pfad = Path.Combine(_ordner.FullName, name);
        // Each E record is a 0 code with the type name, followed by lines of code and value;
        // invariant culture keeps a decimal point in values like 2.5.
        File.WriteAllText(pfad, E("SECTION", 2, "BLOCKS") + bloecke + E("ENDSEC")
            + E("SECTION", 2, "ENTITIES") + entitaeten + E("ENDSEC") + E("EOF"));
        return pfad;
    }

    /// <summary>Wie MainWindow.Start_Click: Quellsystem automatisch, Ziel UTM 32.</summary>
    private CadErgebnis Umrechnen(string quelle, AusgabeFormat format = AusgabeFormat.WieEingabe)
        => CadTransformer.Umrechnen(new CadOptionen
        {
            QuellDatei = quelle,
            ZielDatei = Path.Combine(_ordner.FullName, "aus", "plan" + (format == AusgabeFormat.Dwg ? ".dwg" : ".dxf")),
            Quelle = null,
            Ziel = CrsCatalog.Utm32,
            DatumUebergang = DatumShiftSet.ById("epsg1777"),
            Format = format,
            GpuNutzen = false,
            SymboleNachdrehen = true
        });

    /// <summary>
    /// Used only to derive expected values. Rahmen holds the rotation and scale at 3,500,000 /
    /// 5,500,000, where most test entities sit.
    /// </summary>
    private static readonly CoordinateConverter Umrechner = new(CrsCatalog.Gk3, CrsCatalog.Utm32, DatumShiftSet.Bundesweit, null);
    private static readonly LocalFrame Rahmen = Umrechner.ComputeLocalFrame(3_500_000, 5_500_000, 0);

    [Fact]
    public void Gk3_Zeichnung_wird_erkannt_nach_Utm32_umgerechnet_und_als_Dxf_geschrieben()
    {
        // The entities lie within a few hundred metres of the frame point. The POINT at 0,0 is out
        // of range: it must come through unchanged, and it raises the range hint.
        var quelle = Datei("plan.dxf",
            E("LINE", 10, 3_500_000, 20, 5_500_000, 30, 0, 11, 3_500_100, 21, 5_500_000, 31, 0)
            + E("LWPOLYLINE", 90, 2, 10, 3_500_000, 20, 5_500_100, 10, 3_500_050, 20, 5_500_150)
            + E("TEXT", 10, 3_500_010, 20, 5_500_010, 40, 2.5, 1, "A")
            + E("INSERT", 2, "SYMBOL", 10, 3_500_020, 20, 5_500_020, 50, 30)
            + E("CIRCLE", 10, 3_500_200, 20, 5_500_200, 40, 5)
            + E("POINT", 10, 0, 20, 0),
            E("BLOCK", 2, "SYMBOL", 10, 0, 20, 0) + E("CIRCLE", 10, 0, 20, 0, 40, 1) + E("ENDBLK"));

        var ergebnis = Umrechnen(quelle, AusgabeFormat.Dxf);

        Assert.True(ergebnis.Erfolg, ergebnis.Fehler);
        Assert.Same(CrsCatalog.Gk3, ergebnis.ErkanntesQuellsystem);
        Assert.Contains(ergebnis.Hinweise, h => h.Contains("außerhalb des Wertebereichs"));
        var ents = DxfReader.Read(ergebnis.ZielDatei!).ModelSpace.Entities;
        var linie = ents.OfType<Line>().Single();
        // The line starts at the converter's reference point, whose Utm32 result is 499,925.1635 /
        // 5,498,239.8037.
        Assert.Equal(499_925.1635, linie.StartPoint.X, 0.0001);
        Assert.Equal(5_498_239.8037, linie.StartPoint.Y, 0.0001);
        Umrechner.Transform(3_500_050, 5_500_150, 0, out double ost, out double nord, out _);
        // Polyline vertices are compared with no tolerance against the reference converter's own
        // result.
        Assert.Equal(new XY(ost, nord), ents.OfType<LwPolyline>().Single().Vertices[1].Location);
        var text = ents.OfType<TextEntity>().Single();
        // The text had no rotation, so it takes the frame rotation alone, and its height scales by
        // the frame scale.
        Assert.Equal(Rahmen.RotationRad, text.Rotation, 1e-12);
        Assert.Equal(2.5 * Rahmen.Scale, text.Height, 1e-12);
        var symbol = ents.OfType<Insert>().Single();
        // The insert's 30° becomes π/6 radians plus the frame rotation, and its scale follows the
        // frame.
        Assert.Equal(Math.PI / 6 + Rahmen.RotationRad, symbol.Rotation, 1e-12);
        Assert.Equal(Rahmen.Scale, symbol.YScale, 1e-12);
        Assert.Equal(5 * Rahmen.Scale, ents.OfType<Circle>().Single().Radius, 1e-12);
        Assert.Equal(new XYZ(0, 0, 0), ents.OfType<Point>().Single().Location);
    }

    [Fact]
    public void Gespiegelter_Bogen_Schraffur_und_Mehrzeilentext_folgen_dem_lokalen_Rahmen()
    {
        // The arc has extrusion normal 0,0,-1, so its OCS x is mirrored: the file's −3,500,000 is
        // +3,500,000 in world coordinates.
        var quelle = Datei("sonder.dxf",
            E("ARC", 10, -3_500_000, 20, 5_500_000, 40, 10, 50, 0, 51, 90, 210, 0, 220, 0, 230, -1)
            + E("HATCH", 10, 0, 20, 0, 30, 0, 2, "ANSI31", 70, 0, 91, 1, 92, 1, 93, 2,
                72, 1, 10, 3_500_000, 20, 5_500_000, 11, 3_500_010, 21, 5_500_000,
                72, 2, 10, 3_500_005, 20, 5_500_000, 40, 5, 50, 0, 51, 180, 73, 1,
                97, 0, 75, 0, 76, 1, 52, 45, 41, 2, 98, 1, 10, 3_500_005, 20, 5_500_002)
            + E("MTEXT", 10, 3_500_000, 20, 5_500_000, 40, 3, 1, "A")
            + E("POINT", 10, 3_500_000, 20, 5_500_000, 210, 0, 220, 0, 230, -1));

        var ergebnis = Umrechnen(quelle);

        Assert.True(ergebnis.Erfolg, ergebnis.Fehler);
        var ents = DxfReader.Read(ergebnis.ZielDatei!).ModelSpace.Entities;
        var bogen = ents.OfType<Arc>().Single();          // OCS mit Normale -Z: x gespiegelt
        // The centre is converted in world coordinates and mirrored back, so its X keeps the minus
        // sign.
        Assert.Equal(-499_925.1635, bogen.Center.X, 0.0001);
        Assert.Equal(5_498_239.8037, bogen.Center.Y, 0.0001);
        // The mirror flips the sense of angles, so a start angle of 0 becomes minus the frame
        // rotation.
        Assert.Equal(-Rahmen.RotationRad, bogen.StartAngle, 1e-12);
        // The hatch has one line edge and one arc edge of radius 5 from 0° to 180°, a 45° pattern
        // angle and a pattern scale of 2. Each value follows the frame the way the other entities
        // do.
        var schraffur = ents.OfType<Hatch>().Single();
        var kanten = schraffur.Paths.Single().Edges;
        Assert.Equal(499_925.1635, ((Hatch.BoundaryPath.Line)kanten[0]).Start.X, 0.0001);
        var bogenkante = (Hatch.BoundaryPath.Arc)kanten[1];
        Assert.Equal(5 * Rahmen.Scale, bogenkante.Radius, 1e-12);
        Assert.Equal(Math.PI + Rahmen.RotationRad, bogenkante.EndAngle, 1e-12);
        Assert.Equal(Math.PI / 4 + Rahmen.RotationRad, schraffur.PatternAngle, 1e-12);
        Assert.Equal(2 * Rahmen.Scale, schraffur.PatternScale, 1e-12);
        var mtext = ents.OfType<MText>().Single();
        // The MTEXT record gives no direction, and its direction's Y is expected to be sin of the
        // frame rotation: the x-axis (1, 0) turned by the frame.
        Assert.Equal(Math.Sin(Rahmen.RotationRad), mtext.AlignmentPoint.Y, 1e-12);
        Assert.Equal(3 * Rahmen.Scale, mtext.Height, 1e-12);
        Assert.Equal(499_925.1635, ents.OfType<Point>().Single().Location.X, 0.0001);   // WCS trotz Normale -Z
    }

    /// <summary>
    /// Three failures: an empty drawing; a drawing at easting 800,000, from which no source system
    /// is recognised; and DXF text saved under a .dwg name, whose read error appears in the message
    /// together with its exception type.
    /// </summary>
    [Theory]
    [InlineData("leer.dxf", null, AusgabeFormat.WieEingabe, "keine umrechenbaren Koordinaten")]
    [InlineData("fern.dxf", 800_000.0, AusgabeFormat.WieEingabe, "Quellsystem konnte aus den Koordinaten nicht sicher erkannt werden")]
    [InlineData("plan.dwg", 3_500_000.0, AusgabeFormat.WieEingabe, "NotSupportedException: DWG files cannot be read")]
    public void Nicht_umrechenbare_Zeichnungen_enden_mit_Fehler(string name, double? rechtswert, AusgabeFormat format, string fehler)
    {
        var quelle = Datei(name, rechtswert is { } x ? E("LINE", 10, x, 20, 5_500_000, 11, x + 10, 21, 5_500_000) : "");

        var ergebnis = Umrechnen(quelle, format);

        Assert.False(ergebnis.Erfolg);
        Assert.Contains(fehler, ergebnis.Fehler);
    }
}
