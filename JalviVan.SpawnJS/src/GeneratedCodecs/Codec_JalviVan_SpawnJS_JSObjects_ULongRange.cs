/*
 * Converts a ULongRange to and from a JSTape as three optional uint members, max, min and step, in
 * that order. WriteMembers sends each set value through its _w member and calls WriteAbsent for an
 * unset one. ReadMembers reads the slots back in the same order through the _r members and assigns
 * only non-null results.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_ULongRange : JSPocoCodec<JalviVan.SpawnJS.JSObjects.ULongRange>
{
    private readonly JSPocoMember<global::System.UInt32?> _w0 = new JSPocoMember<global::System.UInt32?>();
    private readonly JSPocoMember<global::System.UInt32?> _w1 = new JSPocoMember<global::System.UInt32?>();
    private readonly JSPocoMember<global::System.UInt32?> _w2 = new JSPocoMember<global::System.UInt32?>();
    private readonly JSPocoMember<global::System.UInt32?> _r0 = new JSPocoMember<global::System.UInt32?>();
    private readonly JSPocoMember<global::System.UInt32?> _r1 = new JSPocoMember<global::System.UInt32?>();
    private readonly JSPocoMember<global::System.UInt32?> _r2 = new JSPocoMember<global::System.UInt32?>();

    /// <summary>
    /// The literal names match those of the double range codec, and their order is the order used
    /// in both methods and in the schema array.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_ULongRange() : base(
        new string[] { "max", "min", "step" },
        new string[] { "max", "min", "step" })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.ULongRange value)
    {
        global::System.Nullable<global::System.UInt32> v0 = value.Max;
        // A Max of zero is a value, not null, so it is written through _w0 rather than as absent.
        if (v0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, v0); }
        global::System.Nullable<global::System.UInt32> v1 = value.Min;
        if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
        global::System.Nullable<global::System.UInt32> v2 = value.Step;
        if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.ULongRange ReadMembers(ref JSTapeReader reader)
    {
        var obj = new JalviVan.SpawnJS.JSObjects.ULongRange();
        global::System.Nullable<global::System.UInt32> t0 = _r0.Read(ref reader);
        if (t0 != null) { obj.Max = t0; }

        global::System.Nullable<global::System.UInt32> t1 = _r1.Read(ref reader);
        if (t1 != null) { obj.Min = t1; }

        global::System.Nullable<global::System.UInt32> t2 = _r2.Read(ref reader);
        if (t2 != null) { obj.Step = t2; }

        return obj;
    }
}
