/*
 * Converts a PayerErrors to and from a JSTape as three strings, email, name and phone, in that
 * order. Any null one is written with WriteAbsent, and any null one read back is not assigned.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_PayerErrors : JSPocoCodec<JalviVan.SpawnJS.JSObjects.PayerErrors>
{
    private readonly JSPocoMember<global::System.String> _w0 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.String> _w1 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.String> _w2 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.String> _r0 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.String> _r1 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.String> _r2 = new JSPocoMember<global::System.String>();

    /// <summary>
    /// Literal camel-case names, identical in both arrays and in the order the members are written
    /// and read.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_PayerErrors() : base(
        new string[] { "email", "name", "phone" },
        new string[] { "email", "name", "phone" })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.PayerErrors value)
    {
        // An empty Email is not null and so goes through _w0; only null reaches WriteAbsent.
        global::System.String v0 = value.Email;
        if (v0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, v0); }
        global::System.String v1 = value.Name;
        if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
        global::System.String v2 = value.Phone;
        if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.PayerErrors ReadMembers(ref JSTapeReader reader)
    {
        var obj = new JalviVan.SpawnJS.JSObjects.PayerErrors();
        // Each slot is read in the write order, and a null result leaves that property at the new
        // PayerErrors' initial value.
        global::System.String t0 = _r0.Read(ref reader);
        if (t0 != null) { obj.Email = t0; }

        global::System.String t1 = _r1.Read(ref reader);
        if (t1 != null) { obj.Name = t1; }

        global::System.String t2 = _r2.Read(ref reader);
        if (t2 != null) { obj.Phone = t2; }

        return obj;
    }
}
