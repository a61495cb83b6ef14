/*
 * Checks the coordinate converter against reference values. It covers a single Gk3 point in Utm32,
 * the local rotation and scale at that point, round trips for three system pairs with the datum
 * method each pair picks, and NTv2 shifts inside and outside a small generated grid. That grid is
 * written once as a binary NTv2 file and shared through a lazy field.
 */
using JalroLia.Core.Geodesy;
using Xunit;

namespace JalroLia.Core.Tests;

public class CoordinateConverterTests
{
    [Theory]
    [InlineData("gk3", 3_500_000, 5_500_000, 499_925.1635, 5_498_239.8037)]
    public void Einzelpunkt_wie_PunktUmrechnen_trifft_die_Referenz(string quelle, double x, double y, double e, double n)
    {
        // The epsg1777 shift set is chosen by id, and the results must hit the reference to 0.1
        // mm.
        var umrechner = new CoordinateConverter(CrsCatalog.ById(quelle)!, CrsCatalog.Utm32, DatumShiftSet.ById("epsg1777"), null);

        umrechner.Transform(x, y, 0, out double x2, out double y2, out _);

        Assert.Equal(e, x2, 0.0001);
        Assert.Equal(n, y2, 0.0001);
    }

    [Fact]
    public void Lokaler_Rahmen_und_Geographische_Lage_am_ersten_Referenzpunkt()
    {
        var umrechner = new CoordinateConverter(CrsCatalog.Gk3, CrsCatalog.Utm32, DatumShiftSet.Bundesweit, null);

        LocalFrame rahmen = umrechner.ComputeLocalFrame(3_500_000, 5_500_000, 0);
        // ToGeographic yields degrees, which are converted to radians for Forward below.
        umrechner.ToGeographic(3_500_000, 5_500_000, 0, out double breite, out double laenge);
        umrechner.Transform(3_500_000, 5_500_000, 0, out double ost, out double nord, out _);
        TransverseMercator.Forward(CrsCatalog.Utm32.TmParams, breite * Math.PI / 180, laenge * Math.PI / 180,
            out double ost2, out double nord2);

        // A scale of 0.99959886 is (0.99959886 − 1) × 10⁶ ≈ −401.14 ppm, which lies within the
        // 0.05 tolerance of −401.1.
        Assert.Equal(-0.000482, rahmen.RotationDeg, 0.0000005);
        Assert.Equal(0.99959886, rahmen.Scale, 0.000000005);
        Assert.Equal(-401.1, rahmen.ScalePpm, 0.05);
        // Projecting the ToGeographic position with the Utm32 parameters reproduces Transform, so
        // both use the same shifted latitude and longitude.
        Assert.Equal(ost, ost2, 0.000001);
        Assert.Equal(nord, nord2, 0.000001);
    }

    /// <summary>
    /// Without a grid, Gk3 to Utm32 uses Helmert. With a grid, Utm32 to Gk3 uses the grid. Gk2 to
    /// Gk3 uses no method even when a grid is passed.
    /// </summary>
    [Theory]
    [InlineData("gk3", "utm32", false, DatumMethode.Helmert)]
    [InlineData("utm32", "gk3", true, DatumMethode.Ntv2Gitter)]
    [InlineData("gk2", "gk3", true, DatumMethode.Keiner)]
    public void Jedes_Paar_waehlt_seine_Methode_und_rechnet_hin_und_zurueck(string quelle, string ziel, bool gitter, DatumMethode methode)
    {
        Crs q = CrsCatalog.ById(quelle)!, z = CrsCatalog.ById(ziel)!;
        Ntv2Grid? g = gitter ? Ntv2Testgitter.Laden() : null;
        // Systems on the Dhdn datum start 10 km east of their false easting and others at 510,000.
        // With northing 5,500,000, the grid case lies inside the test grid, so the outside counter
        // stays 0.
        double x = q.Datum == DatumKind.Dhdn ? q.FalseEasting + 10_000 : 510_000, y = 5_500_000;

        var hin = new CoordinateConverter(q, z, null, g);
        hin.Transform(x, y, 100, out double x2, out double y2, out double h2);
        // The reverse converter carries the result back, and the start must be recovered to 1 mm,
        // height 100 included.
        new CoordinateConverter(z, q, null, g).Transform(x2, y2, h2, out double x3, out double y3, out double h3);

        Assert.Equal(methode, hin.Methode);
        Assert.Equal(0, hin.PunkteAusserhalbGitter);
        Assert.Equal(x, x3, 0.001);
        Assert.Equal(y, y3, 0.001);
        Assert.Equal(100, h3, 0.001);
    }

    [Fact]
    public void Ntv2_Gitter_verschiebt_innen_und_zaehlt_Punkte_ausserhalb()
    {
        var umrechner = new CoordinateConverter(CrsCatalog.Gk3, CrsCatalog.Utm32, DatumShiftSet.Bundesweit, Ntv2Testgitter.Laden());

        umrechner.Transform(3_500_000, 5_500_000, 0, out double x, out double y, out _);
        // The expected value applies the uniform test shift by hand: 1.5″ north, and 2.5″ east
        // because the grid stores longitude shifts positive west. Dividing by 206264.806… turns
        // arc-seconds into radians.
        TransverseMercator.Reverse(CrsCatalog.Gk3.TmParams, 3_500_000, 5_500_000, out double b, out double l);
        TransverseMercator.Forward(CrsCatalog.Utm32.TmParams,
            b + Ntv2Testgitter.BreiteSek / 206264.80624709636, l - Ntv2Testgitter.LaengeWestSek / 206264.80624709636,
            out double xErwartet, out double yErwartet);
        Assert.Equal(xErwartet, x, 0.0001);
        Assert.Equal(yErwartet, y, 0.0001);
        Assert.Equal(0, umrechner.PunkteAusserhalbGitter);

        // This point lies north of the grid. It still transforms, to the fixed reference below,
        // and the outside counter rises to 1.
        umrechner.Transform(3_570_000, 5_930_000, 0, out x, out y, out _);
        Assert.Equal(569_900.9293, x, 0.0001);
        Assert.Equal(5_928_066.9870, y, 0.0001);
        Assert.Equal(1, umrechner.PunkteAusserhalbGitter);
    }
}

/// <summary>Ein NTv2-Gitter mit einem Teilgitter (49,5–49,8° N, 8,8–9,2° O) und gleichförmiger Verschiebung.</summary>
internal static class Ntv2Testgitter
{
    public const float BreiteSek = 1.5f, LaengeWestSek = -2.5f;
    /// <summary>
    /// Lazy writes and loads the file on first use; later calls share the same grid.
    /// </summary>
    private static readonly Lazy<Ntv2Grid> Gitter = new(Schreiben);

    public static Ntv2Grid Laden() => Gitter.Value;

    private static Ntv2Grid Schreiben()
    {
        // A unique temp name keeps separate runs from overwriting each other's file.
        string pfad = Path.Combine(Path.GetTempPath(), $"jalrolia-test-{Guid.NewGuid():N}.gsb");
        using (var w = new BinaryWriter(File.Create(pfad)))
        {
            // Each NTv2 record is 16 bytes: an 8-character space-padded name, then 8 bytes of
            // value. Ganz pads its int with a zero int, and Text writes the value as a second
            // padded name.
            void Name(string n) => w.Write(System.Text.Encoding.ASCII.GetBytes(n.PadRight(8)));
            void Ganz(string n, int v) { Name(n); w.Write(v); w.Write(0); }
            void Text(string n, string v) { Name(n); Name(v); }
            void Zahl(string n, double v) { Name(n); w.Write(v); }

            // Eleven overview records follow, as NUM_OREC states, then the eleven subgrid header
            // records counted by NUM_SREC.
            Ganz("NUM_OREC", 11); Ganz("NUM_SREC", 11); Ganz("NUM_FILE", 1);
            Text("GS_TYPE", "SECONDS"); Text("VERSION", "TEST"); Text("SYSTEM_F", "DHDN"); Text("SYSTEM_T", "ETRS89");
            Zahl("MAJOR_F", 6377397.155); Zahl("MINOR_F", 6356078.963); Zahl("MAJOR_T", 6378137); Zahl("MINOR_T", 6356752.314);
            Text("SUB_NAME", "TEST"); Text("PARENT", "NONE"); Text("CREATED", ""); Text("UPDATED", "");
            // Bounds are in arc-seconds, with longitude positive west: 178,200″ is 49.5°, and 9.2°
            // east appears as −33,120.
            Zahl("S_LAT", 178_200); Zahl("N_LAT", 179_280); Zahl("E_LONG", -33_120); Zahl("W_LONG", -31_680);
            // Steps of 1,080″ (0.3°) and 1,440″ (0.4°) leave a 2 by 2 node grid. Hence GS_COUNT is
            // 4, with four node records of latitude shift, longitude shift and two zero
            // accuracies.
            Zahl("LAT_INC", 1_080); Zahl("LONG_INC", 1_440); Ganz("GS_COUNT", 4);
            for (int i = 0; i < 4; i++) { w.Write(BreiteSek); w.Write(LaengeWestSek); w.Write(0f); w.Write(0f); }
            Name("END"); w.Write(0.0);
        }
        return Ntv2Grid.Load(pfad);
    }
}
