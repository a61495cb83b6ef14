/*
 * Converts a MediaImage to and from a JSTape as three nullable strings, src, sizes and type, in
 * that order, using paired _w and _r JSPocoMember instances for writing and reading.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaImage : JSPocoCodec<JalviVan.SpawnJS.JSObjects.MediaImage>
{
    private readonly JSPocoMember<global::System.String?> _w0 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _w1 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _w2 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _r0 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _r1 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _r2 = new JSPocoMember<global::System.String?>();

    /// <summary>
    /// The names are literal camel-case strings, the same in both arrays and in member order.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_MediaImage() : base(
        new string[] { "src", "sizes", "type" },
        new string[] { "src", "sizes", "type" })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.MediaImage value)
    {
        global::System.String? v0 = value.Src;
        // Null handling differs by member: a null Src is written with WriteNull, while a null
        // Sizes or Type below is written with WriteAbsent.
        if (v0 == null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
        global::System.String? v1 = value.Sizes;
        if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
        global::System.String? v2 = value.Type;
        if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.MediaImage ReadMembers(ref JSTapeReader reader)
    {
        var obj = new JalviVan.SpawnJS.JSObjects.MediaImage();
        // On reading, all three are handled alike: any null result leaves the property at the
        // value the new MediaImage started with.
        global::System.String? t0 = _r0.Read(ref reader);
        if (t0 != null) { obj.Src = t0; }

        global::System.String? t1 = _r1.Read(ref reader);
        if (t1 != null) { obj.Sizes = t1; }

        global::System.String? t2 = _r2.Read(ref reader);
        if (t2 != null) { obj.Type = t2; }

        return obj;
    }
}
