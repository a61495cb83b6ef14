/*
 * Moves a DoubleRange between a JSTape and a new object through three optional double members,
 * max, min and step, in that fixed order. WriteMembers puts each set value on the tape through its
 * _w member and marks an unset one with WriteAbsent. ReadMembers pulls the same three slots back
 * through the _r members, whose schemas ReadMemberSchemas hands to the base class in the same
 * order.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_DoubleRange : JSPocoCodec<JalviVan.SpawnJS.JSObjects.DoubleRange>
{
    private readonly JSPocoMember<global::System.Double?> _w0 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double?> _w1 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double?> _w2 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double?> _r0 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double?> _r1 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double?> _r2 = new JSPocoMember<global::System.Double?>();

    /// <summary>
    /// Both name arrays list max, min and step in the order the members are written, read and given
    /// schemas, so a new member goes at the same position in all of them.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_DoubleRange() : base(
        new string[] { "max", "min", "step" },
        new string[] { "max", "min", "step" })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.DoubleRange value)
    {
        global::System.Nullable<global::System.Double> v0 = value.Max;
        if (v0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, v0); }
        global::System.Nullable<global::System.Double> v1 = value.Min;
        if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
        global::System.Nullable<global::System.Double> v2 = value.Step;
        if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.DoubleRange ReadMembers(ref JSTapeReader reader)
    {
        var obj = new JalviVan.SpawnJS.JSObjects.DoubleRange();
        global::System.Nullable<global::System.Double> t0 = _r0.Read(ref reader);
        // A null read leaves Max at whatever the new DoubleRange starts with instead of
        // overwriting it.
        if (t0 != null) { obj.Max = t0; }

        global::System.Nullable<global::System.Double> t1 = _r1.Read(ref reader);
        if (t1 != null) { obj.Min = t1; }

        global::System.Nullable<global::System.Double> t2 = _r2.Read(ref reader);
        if (t2 != null) { obj.Step = t2; }

        return obj;
    }
}
