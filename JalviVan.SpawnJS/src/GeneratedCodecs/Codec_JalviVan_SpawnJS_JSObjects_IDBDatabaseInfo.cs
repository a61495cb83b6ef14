/*
 * Converts an IDBDatabaseInfo to and from a JSTape as two members, a nullable name string and a
 * long version, kept in that order by WriteMembers, ReadMemberSchemas and ReadMembers.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_IDBDatabaseInfo : JSPocoCodec<JalviVan.SpawnJS.JSObjects.IDBDatabaseInfo>
{
    private readonly JSPocoMember<global::System.String?> _w0 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.Int64> _w1 = new JSPocoMember<global::System.Int64>();
    private readonly JSPocoMember<global::System.String?> _r0 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.Int64> _r1 = new JSPocoMember<global::System.Int64>();

    /// <summary>
    /// ConvertName gives name and version from Name and Version, and both arrays list them in
    /// member order.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_IDBDatabaseInfo() : base(
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Name"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Version") },
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Name"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Version") })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.IDBDatabaseInfo value)
    {
        global::System.String? v0 = value.Name;
        // A null Name is written with WriteNull, while Version is a non-nullable long that is
        // always written through _w1.
        if (v0 == null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
        global::System.Int64 v1 = value.Version;
        _w1.Write(tape, v1);
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        return new JSSchema[] { _r0.Schema, _r1.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.IDBDatabaseInfo ReadMembers(ref JSTapeReader reader)
    {
        var obj = new JalviVan.SpawnJS.JSObjects.IDBDatabaseInfo();
        global::System.String? t0 = _r0.Read(ref reader);
        // A null Name read keeps the constructor's value, while Version is set from every read,
        // zero included.
        if (t0 != null) { obj.Name = t0; }

        global::System.Int64 t1 = _r1.Read(ref reader);
        obj.Version = t1;

        return obj;
    }
}
