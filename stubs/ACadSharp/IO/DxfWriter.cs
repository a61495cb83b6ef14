// Stand-in for ACadSharp's DxfWriter (ACadSharp is not served here): writes the drawing back as
// ASCII DXF, each record as it was read with the entity's current values put in.
using System.Text;
using ACadSharp.Entities;

namespace ACadSharp.IO;

public static class DxfWriter
{
    public static void Write(string path, CadDocument doc)
    {
        var sb = new StringBuilder();
        void Pairs(IEnumerable<(int Code, string Value)> pairs)
        {
            foreach (var (code, value) in pairs) sb.Append($"{code,3}\r\n{value}\r\n");
        }
        void Put(Entity e)
        {
            var w = new DxfValues();
            e.Write(w);
            Pairs(w.Apply(e.Record));
            foreach (var sub in e.Following) Put(sub);
            if (e.Seqend is not null) Pairs(e.Seqend.Pairs);
        }

        // Only the sections held in doc.Sections are written, whereas ACadSharp's DxfWriter builds
        // every section, headers and tables included, from the document itself.
        foreach (var (name, records) in doc.Sections)
        {
            if (name is not ("ENTITIES" or "BLOCKS"))
            {
                foreach (var r in records) Pairs(r.Pairs);
                continue;
            }
            Pairs(records[0].Pairs);
            if (name == "ENTITIES")
                foreach (var e in doc.ModelSpace.Entities.Concat(doc.PaperSpace)) Put(e);
            else
                foreach (var b in doc.Blocks)
                {
                    if (b.Head is not null) Pairs(b.Head.Pairs);
                    foreach (var e in b.Entities) Put(e);
                    if (b.End is not null) Pairs(b.End.Pairs);
                }
            Pairs(records[^1].Pairs);
        }
        Pairs([(0, "EOF")]);
        File.WriteAllText(path, sb.ToString(), Encoding.Latin1);
    }
}
