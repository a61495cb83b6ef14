using System.Buffers.Binary;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace JalroLia.Core.Geodesy;

/// <summary>
/// Lädt eine amtliche negative Gitter-Datei der Landesvermessung im NTv2-
/// Format (z. B. <c>sn07-dhdn-dhhn92-mecklenburg-vorpommern.neggitter</c>)
/// und berechnet daraus Verschiebungen in Breite und Länge.
///
/// NTv2-Datei: ein Kopfsatz mit Schlüssel/Wert-Paaren (jeweils 8 Byte Name,
/// 8 Byte Wert), danach je Teilgitter denselben Satzaufbau mit den
/// Gebietsgrenzen <c>SOUTH_LAT</c>, <c>NORTH_LAT</c>, <c>EAST_LONG</c>,
/// <c>WEST_LONG</c>, den Schrittweiten <c>LAT_INC</c>, <c>LONG_INC</c> und der
/// Knotenanzahl <c>GS_COUNT</c> – gefolgt von <c>GS_COUNT</c> Datensätzen zu
/// je 16 Byte: Breitenverschiebung, Längenverschiebung, Breitenfehler und
/// Längenfehler (die Fehlerwerte entfallen hier, denn für die Koordinatenumrechnung
/// werden nur die Verschiebungen gebraucht).
///
/// Alle Winkel in der Datei sind Sekunden; im Speicher wird daraus je Teilgitter
/// eine regelmäßige Knotentabelle aufgebaut.
/// </summary>
public sealed class Ntv2Grid
{
    private readonly List<SubGrid> _subGrids;

    public string Name { get; }
    public string SystemFrom { get; }
    public string SystemTo { get; }

    public int SubGridCount => this._subGrids.Count;

    private Ntv2Grid(string name, string from, string to, List<SubGrid> subGrids)
    {
        this.Name = name;
        this.SystemFrom = from;
        this.SystemTo = to;
        this._subGrids = subGrids;
    }

    public static Ntv2Grid Load(string path)
    {
        using FileStream file = File.OpenRead(path);
        using BinaryReader r = new(file);

        if (file.Length < 352)
            throw new InvalidDataException("Datei ist zu klein für eine gültige NTv2-Gitterdatei.");

        // NUM_OREC als 32-Bit-Wert (Bytes 8..11) kann je nach Host in Little- oder Big-
        // Endian geschrieben sein. 11 ist der Normalfall, andere Werte deuten auf die
        // andere Byte-Reihenfolge hin; die Zahlenwerte im Datensatz (GS_COUNT, DMS-
        // Grenzen, Verschiebungen) sind je nachdem entsprechend zu lesen.
        file.Position = 8;
        int numOrec = r.ReadInt32();
        bool bigEndian = numOrec != 11;
        if (bigEndian && BinaryPrimitives.ReverseEndianness(numOrec) != 11)
            throw new InvalidDataException("Kein gültiger NTv2-Kopfsatz (NUM_OREC ist weder 11 noch 11 in umgekehrter Byte-Reihenfolge).");

        file.Position = 0;
        var reader = new Ntv2Grid.Reader(r, bigEndian);

        reader.SkipName(); /* NUM_OREC */     reader.ReadInt32Record();
        reader.SkipName(); /* NUM_SREC */     reader.ReadInt32Record();
        reader.SkipName(); var numFile      = reader.ReadInt32Record();
        reader.SkipName(); var gsType       = reader.ReadStringRecord();
        reader.SkipName(); /* VERSION */      reader.ReadStringRecord();
        reader.SkipName(); var systemF      = reader.ReadStringRecord();
        reader.SkipName(); var systemT      = reader.ReadStringRecord();
        reader.SkipName(); /* MAJOR_F */      reader.ReadDoubleRecord();
        reader.SkipName(); /* MINOR_F */      reader.ReadDoubleRecord();
        reader.SkipName(); /* MAJOR_T */      reader.ReadDoubleRecord();
        reader.SkipName(); /* MINOR_T */      reader.ReadDoubleRecord();

        if (!gsType.TrimEnd().Equals("SECONDS", StringComparison.OrdinalIgnoreCase))
            throw new InvalidDataException($"Nicht unterstützte Gittereinheit '{gsType.Trim()}' – erwartet wird 'SECONDS'.");
        if (numFile < 1 || numFile > 10000)
            throw new InvalidDataException($"Unplausible Anzahl Teilgitter: {numFile}.");

        var subGrids = new List<SubGrid>(numFile);
        for (int i = 0; i < numFile; i++)
        {
            var sg = new SubGrid();
            reader.SkipName(); sg.Name          = reader.ReadStringRecord().Trim();
            reader.SkipName(); sg.Parent        = reader.ReadStringRecord().Trim();
            reader.SkipName(); /* CREATED */      reader.ReadStringRecord();
            reader.SkipName(); /* UPDATED */      reader.ReadStringRecord();
            reader.SkipName(); sg.SouthLat      = reader.ReadDoubleRecord();
            reader.SkipName(); sg.NorthLat      = reader.ReadDoubleRecord();
            reader.SkipName(); sg.EastLon       = reader.ReadDoubleRecord();
            reader.SkipName(); sg.WestLon       = reader.ReadDoubleRecord();
            reader.SkipName(); sg.LatInc        = reader.ReadDoubleRecord();
            reader.SkipName(); sg.LonInc        = reader.ReadDoubleRecord();
            reader.SkipName(); int gsCount      = reader.ReadInt32Record();

            if (sg.LatInc <= 0 || sg.LonInc <= 0)
                throw new InvalidDataException($"Teilgitter '{sg.Name}' hat eine ungültige Maschenweite.");

            sg.Rows = (int)Math.Round((sg.NorthLat - sg.SouthLat) / sg.LatInc) + 1;
            sg.Columns = (int)Math.Round((sg.WestLon - sg.EastLon) / sg.LonInc) + 1;

            if (sg.Rows < 2 || sg.Columns < 2 || (long)sg.Rows * sg.Columns != gsCount)
                throw new InvalidDataException($"Teilgitter '{sg.Name}': Knotenanzahl {gsCount} passt nicht zu " +
                    $"{sg.Rows} x {sg.Columns} Maschen.");

            sg.LatShift = new float[gsCount];
            sg.LonShift = new float[gsCount];
            for (int k = 0; k < gsCount; k++)
            {
                    sg.LatShift[k] = reader.ReadSingle();
                    sg.LonShift[k] = reader.ReadSingle();
                    _ = reader.ReadSingle(); // LatErrorShift – nicht benötigt
                    _ = reader.ReadSingle(); // LonErrorShift – nicht benötigt
            }

            subGrids.Add(sg);
        }

        return new Ntv2Grid(Path.GetFileName(path), systemF.Trim(), systemT.Trim(), subGrids);
    }

    /// <summary>
    /// Verschiebung für einen Punkt in Radiant. Außerhalb aller eingetragenen
    /// Gebiete bleibt der Punkt unverändert; liegt ein Punkt in mehr als einem
    /// Teilgitter, zählt das kleinere (feinere) Teilgitter.
    /// </summary>
    public bool TryShift(double latRad, double lonRad, out double latOut, out double lonOut)
    {
        const double radToSec = 206264.80624709636;

        // 1) Positive Breite/Ostlänge → negative Konvention (Breite beibehalten,
        // Längenzeichen wechseln). Die Raster-Knoten und Gebietsgrenzen sind in
        // dieser negativen Konvention in Sekunden angegeben.
        double latSec = latRad * radToSec;
        double lonWestSec = -lonRad * radToSec;

        SubGrid? best = null;
        foreach (var sg in this._subGrids)
        {
            if (!sg.Contains(latSec, lonWestSec))
                continue;
            if (best is null || sg.Area < best.Area)
                best = sg;
        }
        if (best is null)
        {
            latOut = latRad;
            lonOut = lonRad;
            return false;
        }

        // 2) Bilineare Interpolation der Verschiebungsfelder am Punkt.
        Interpolate(best, latSec, lonWestSec, out double dLatSec, out double dLonSec);

        latOut = (latSec + dLatSec) / radToSec;
        lonOut = -(lonWestSec + dLonSec) / radToSec;
        return true;
    }

    private static void Interpolate(SubGrid sg, double latSec, double lonWestSec, out double dLatSec, out double dLonSec)
    {
        double x = (latSec - sg.SouthLat) / sg.LatInc;          // Zeilen-Position
        double y = (lonWestSec - sg.EastLon) / sg.LonInc;        // Spalten-Position

        int row0 = (int)Math.Floor(x);
        int col0 = (int)Math.Floor(y);
        if (row0 >= sg.Rows - 1) row0 = sg.Rows - 2;
        if (col0 >= sg.Columns - 1) col0 = sg.Columns - 2;
        if (row0 < 0) row0 = 0;
        if (col0 < 0) col0 = 0;

        double tx = x - row0;
        double ty = y - col0;

        int i00 = row0 * sg.Columns + col0;
        int i01 = i00 + 1;
        int i10 = i00 + sg.Columns;
        int i11 = i10 + 1;

        dLatSec = Bilinear(sg.LatShift[i00], sg.LatShift[i01], sg.LatShift[i10], sg.LatShift[i11], ty, tx);
        dLonSec = Bilinear(sg.LonShift[i00], sg.LonShift[i01], sg.LonShift[i10], sg.LonShift[i11], ty, tx);
    }

    private static double Bilinear(double v00, double v01, double v10, double v11, double tx, double ty)
        => (v00 * (1 - tx) * (1 - ty)) + (v01 * tx * (1 - ty)) + (v10 * (1 - tx) * ty) + (v11 * tx * ty);

    private sealed class SubGrid
    {
        public string Name = "";
        public string Parent = "";
        public double SouthLat, NorthLat, EastLon, WestLon, LatInc, LonInc;
        public int Rows, Columns;
        public float[] LatShift = Array.Empty<float>();
        public float[] LonShift = Array.Empty<float>();

        public bool Contains(double latSec, double lonWestSec)
            => latSec >= this.SouthLat && latSec <= this.NorthLat && lonWestSec >= this.EastLon && lonWestSec <= this.WestLon;

        public double Area => (this.NorthLat - this.SouthLat) * (this.WestLon - this.EastLon);
    }

    /// <summary>Einfacher Sequenz-Leser ohne absoluten Positionsbezug – die NTv2-
    /// Daten sind vollständig sequenziell kodiert, deshalb kommt man mit
    /// Lese-Größen von 4 und 8 Byte aus.</summary>
    private sealed class Reader
    {
        private readonly BinaryReader _br;
        private readonly bool _bigEndian;

        public Reader(BinaryReader br, bool bigEndian)
        {
            this._br = br;
            this._bigEndian = bigEndian;
        }

        public void SkipName() => this._br.BaseStream.Position += 8;            // gesamter 16-Byte-Record = 8 (Name) + 8 (Werte)
        public int ReadInt32Record()
        {
            int v = ReadInt32();
            this._br.BaseStream.Position += 4;  // restliche 4 Byte des Werte-Records
            return v;
        }
        public string ReadStringRecord() => System.Text.Encoding.ASCII.GetString(this._br.ReadBytes(8));

        public double ReadDoubleRecord()
        {
            byte[] b = this._br.ReadBytes(8);
            if (this._bigEndian) Array.Reverse(b);
            return BitConverter.ToDouble(b, 0);
        }

        public int ReadInt32()
        {
            byte[] b = this._br.ReadBytes(4);
            if (this._bigEndian) Array.Reverse(b);
            return BitConverter.ToInt32(b, 0);
        }

        public float ReadSingle()
        {
            byte[] b = this._br.ReadBytes(4);
            if (this._bigEndian) Array.Reverse(b);
            return BitConverter.ToSingle(b, 0);
        }
    }
}
