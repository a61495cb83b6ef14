// Stand-in for ACadSharp's DXF layer (ACadSharp is not served here): one record of an ASCII DXF
// file (a code-0 pair and the pairs up to the next one), and the values an entity writes back.
using System.Globalization;
using CSMath;

namespace ACadSharp.IO;

internal sealed class DxfRecord
{
    public List<(int Code, string Value)> Pairs { get; } = new();
    private Dictionary<int, List<int>>? index;

    public string Type => Pairs.Count > 0 ? Pairs[0].Value.Trim() : "";

    private List<int> Positions(int code)
    {
        if (index is null)
        {
            index = new();
            for (int i = 0; i < Pairs.Count; i++)
            {
                if (!index.TryGetValue(Pairs[i].Code, out var l)) index[Pairs[i].Code] = l = new();
                l.Add(i);
            }
        }
        return index.TryGetValue(code, out var p) ? p : [];
    }

    public int Count(int code) => Positions(code).Count;

    /// <summary>The value of the n-th pair with this code, or null.</summary>
    public string? Get(int code, int n = 0)
    {
        var p = Positions(code);
        return n < p.Count ? Pairs[p[n]].Value.Trim() : null;
    }

    public static double Number(string s) => double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);

    public double Double(int code, double dflt = 0, int n = 0) => Get(code, n) is { } s ? Number(s) : dflt;

    public int Int(int code) => (int)Double(code);

    /// <summary>An angle stored in degrees, returned in radians.</summary>
    public double Angle(int code) => Double(code) * Math.PI / 180;

    public XYZ Xyz(int code, int n = 0, XYZ dflt = default)
        => new(Double(code, dflt.X, n), Double(code + 10, dflt.Y, n), Double(code + 20, dflt.Z, n));

    public XY Xy(int code, int n = 0) => new(Double(code, 0, n), Double(code + 10, 0, n));

    public XYZ Normal() => Xyz(210, 0, new XYZ(0, 0, 1));

    /// <summary>Index of the n-th pair with this code, or -1.</summary>
    public int IndexOf(int code, int n = 0) { var p = Positions(code); return n < p.Count ? p[n] : -1; }
}

/// <summary>
/// The values an entity writes back. Each value replaces the next pair of its code in the
/// record as read, in order; a value whose code the record lacks is appended unless it still
/// equals the default the reader assumed.
/// </summary>
internal sealed class DxfValues
{
    private readonly List<(int Code, double Value, double Default)> items = new();
    private readonly List<(int Index, double Value)> direct = new();

    public void Add(int code, double value, double dflt = 0) => items.Add((code, value, dflt));

    public void Angle(int code, double rad, double dfltRad = 0)
        => Add(code, rad * 180 / Math.PI, dfltRad * 180 / Math.PI);

    public void Xyz(int code, XYZ v, XYZ dflt = default)
    {
        Add(code, v.X, dflt.X); Add(code + 10, v.Y, dflt.Y); Add(code + 20, v.Z, dflt.Z);
    }

    /// <summary>Points under consecutive codes (10, 11, 12 …).</summary>
    public void Points(int code, params XYZ[] points)
    {
        for (int i = 0; i < points.Length; i++) Xyz(code + i, points[i]);
    }

    public void Xy(int code, XY v) { Add(code, v.X); Add(code + 10, v.Y); }

    /// <summary>Replaces the value of the pair at this index of the record.</summary>
    public void At(int index, double value) => direct.Add((index, value));

    public static string Format(double v) => v.ToString("R", CultureInfo.InvariantCulture);

    public List<(int Code, string Value)> Apply(DxfRecord record)
    {
        var result = new List<(int Code, string Value)>(record.Pairs);
        foreach (var (i, v) in direct) result[i] = (result[i].Code, Format(v));
        var queues = new Dictionary<int, Queue<int>>();
        for (int k = 0; k < items.Count; k++)
        {
            if (!queues.TryGetValue(items[k].Code, out var q)) queues[items[k].Code] = q = new();
            q.Enqueue(k);
        }
        for (int i = 0; i < result.Count; i++)
            if (queues.TryGetValue(result[i].Code, out var q) && q.Count > 0)
                result[i] = (result[i].Code, Format(items[q.Dequeue()].Value));
        foreach (var k in queues.Values.SelectMany(q => q).Order())
            if (items[k].Value != items[k].Default)
                result.Add((items[k].Code, Format(items[k].Value)));
        return result;
    }
}
