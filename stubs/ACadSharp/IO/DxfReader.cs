// Stand-in for ACadSharp's DxfReader (ACadSharp is not served here): reads an ASCII DXF file.
// The entities the stand-in models get their members; every other record is kept as read.
// Bytes are read as Latin-1 and written back the same way, so texts keep their encoding.
using System.Globalization;
using System.Text;
using ACadSharp.Entities;
using ACadSharp.Tables;

namespace ACadSharp.IO;

public static class DxfReader
{
    public static CadDocument Read(string path)
    {
        var lines = File.ReadAllLines(path, Encoding.Latin1);
        // Binary DXF is refused here, whereas ACadSharp's DxfReader also reads binary DXF files.
        if (lines.Length > 0 && lines[0].StartsWith("AutoCAD Binary DXF", StringComparison.Ordinal))
            throw new NotSupportedException("Binary DXF files are not supported by this ACadSharp stand-in; save the drawing as ASCII DXF.");

        var records = new List<DxfRecord>();
        for (int i = 0; i + 1 < lines.Length; i += 2)
        {
            int code = int.Parse(lines[i].Trim(), CultureInfo.InvariantCulture);
            if (code == 0) records.Add(new DxfRecord());
            if (records.Count == 0) continue;
            records[^1].Pairs.Add((code, lines[i + 1]));
            if (code == 0 && lines[i + 1].Trim() == "EOF") break;
        }

        var doc = new CadDocument();
        for (int i = 0; i < records.Count; i++)
        {
            if (records[i].Type != "SECTION") continue;
            string name = records[i].Get(2) ?? "";
            int end = i + 1;
            while (end < records.Count && records[end].Type != "ENDSEC") end++;
            var body = records.GetRange(i + 1, Math.Max(0, Math.Min(end, records.Count) - i - 1));
            if (name is "ENTITIES" or "BLOCKS")
            {
                doc.Sections.Add((name, [records[i], end < records.Count ? records[end] : Endsec()]));
                if (name == "ENTITIES") ReadEntities(body, doc);
                else ReadBlocks(body, doc);
            }
            else
                doc.Sections.Add((name, records.GetRange(i, Math.Min(end + 1, records.Count) - i)));
            i = end;
        }

        var blocks = doc.Blocks.GroupBy(b => b.Name).ToDictionary(g => g.Key, g => g.First());
        foreach (var dim in doc.Blocks.SelectMany(b => b.Entities).Concat(doc.ModelSpace.Entities)
                     .Concat(doc.PaperSpace).OfType<Dimension>())
            if (dim.BlockName is { } n && blocks.TryGetValue(n, out var blk)) dim.Block = blk;
        return doc;
    }

    private static DxfRecord Endsec()
    {
        var r = new DxfRecord();
        r.Pairs.Add((0, "ENDSEC"));
        return r;
    }

    private static void ReadEntities(List<DxfRecord> body, CadDocument doc)
    {
        for (int i = 0; i < body.Count;)
        {
            var e = ReadEntity(body, ref i);
            (e.Record.Get(67) == "1" ? doc.PaperSpace : doc.ModelSpace.Entities).Add(e);
        }
    }

    private static void ReadBlocks(List<DxfRecord> body, CadDocument doc)
    {
        BlockRecord? block = null;
        for (int i = 0; i < body.Count;)
        {
            var r = body[i];
            if (r.Type == "BLOCK")
            {
                block = new BlockRecord(r.Get(2) ?? "") { Head = r };
                doc.Blocks.Add(block);
                i++;
            }
            else if (r.Type == "ENDBLK" && block is not null)
            {
                block.End = r;
                block = null;
                i++;
            }
            else if (block is not null) block.Entities.Add(ReadEntity(body, ref i));
            else i++;
        }
    }

    /// <summary>Reads the entity at i and the ATTRIB/VERTEX entities and SEQEND that follow it.</summary>
    private static Entity ReadEntity(List<DxfRecord> records, ref int i)
    {
        var e = Create(records[i++]);
        if (e is Insert && e.Record.Get(66) != "1" || e is not (Insert or Polyline)) return e;
        while (i < records.Count && records[i].Type is "ATTRIB" or "VERTEX")
        {
            var sub = Create(records[i++]);
            if (e is Insert ins && sub is AttributeEntity a) ins.Attributes.Add(a);
            if (e is Polyline pl)
            {
                pl.Sequence.Add(sub);
                if (sub is Vertex v) pl.Vertices.Add(v);
            }
        }
        if (i < records.Count && records[i].Type == "SEQEND") e.Seqend = records[i++];
        return e;
    }

    private static Entity Create(DxfRecord r)
    {
        int flags = r.Int(70);
        // Unlike ACadSharp, a DIMENSION of type 0 (rotated, horizontal or vertical) becomes a
        // DimensionAligned here rather than a DimensionLinear, and polyface face records become
        // UnknownEntity rather than VertexFaceRecord.
        Entity e = r.Type switch
        {
            "LINE" => new Line(),
            "POINT" => new Point(),
            "CIRCLE" => new Circle(),
            "ARC" => new Arc(),
            "ELLIPSE" => new Ellipse(),
            "LWPOLYLINE" => new LwPolyline(),
            "POLYLINE" when (flags & 8) != 0 => new Polyline3D(),
            "POLYLINE" when (flags & 16) != 0 => new PolygonMesh(),
            "POLYLINE" when (flags & 64) != 0 => new PolyfaceMesh(),
            "POLYLINE" => new Polyline2D(),
            // Face records of a polyface mesh (flag 128 without 64) are no vertices.
            "VERTEX" when (flags & 192) == 128 => new UnknownEntity(),
            "VERTEX" => new Vertex(),
            "SPLINE" => new Spline(),
            "TEXT" => new TextEntity(),
            "ATTRIB" => new AttributeEntity(),
            "MTEXT" => new MText(),
            "INSERT" => new Insert(),
            "SOLID" => new Solid(),
            "3DFACE" => new Face3D(),
            "XLINE" => new XLine(),
            "RAY" => new Ray(),
            "SHAPE" => new Shape(),
            "TOLERANCE" => new Tolerance(),
            "LEADER" => new Leader(),
            "MLINE" => new MLine(),
            "MESH" => new Mesh(),
            "WIPEOUT" => new Wipeout(),
            "HATCH" => new Hatch(),
            "DIMENSION" => (flags & 7) switch
            {
                0 or 1 => new DimensionAligned(),
                2 => new DimensionAngular2Line(),
                3 => new DimensionDiameter(),
                4 => new DimensionRadius(),
                5 => new DimensionAngular3Pt(),
                _ => new DimensionOrdinate(),
            },
            _ => new UnknownEntity(),
        };
        e.Record = r;
        e.Read(r);
        return e;
    }
}
