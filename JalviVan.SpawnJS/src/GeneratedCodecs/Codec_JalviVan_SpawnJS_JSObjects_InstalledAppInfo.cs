/*
 * Converts an InstalledAppInfo to and from a JSTape as four nullable strings, id, platform, url
 * and version, in that order. WriteMembers writes each through its own _w member or calls
 * WriteNull when it is null. ReadMembers reads them back through the matching _r members in the
 * same order and sets only the properties that came back non-null. ReadMemberSchemas supplies the
 * base class with the _r schemas in that order.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_InstalledAppInfo : JSPocoCodec<JalviVan.SpawnJS.JSObjects.InstalledAppInfo>
{
    private readonly JSPocoMember<global::System.String?> _w0 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _w1 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _w2 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _w3 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _r0 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _r1 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _r2 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _r3 = new JSPocoMember<global::System.String?>();

    /// <summary>
    /// CamelCase.ConvertName lowers the leading capital, so Id becomes id and Url becomes url; the
    /// two arrays hold the same four names in write order.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_InstalledAppInfo() : base(
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Id"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Platform"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Url"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Version") },
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Id"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Platform"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Url"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Version") })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.InstalledAppInfo value)
    {
        global::System.String? v0 = value.Id;
        // Null and an empty string take different paths: only null reaches WriteNull, and an empty
        // Id is written through _w0.
        if (v0 == null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
        global::System.String? v1 = value.Platform;
        if (v1 == null) { tape.WriteNull(); } else { _w1.Write(tape, v1); }
        global::System.String? v2 = value.Url;
        if (v2 == null) { tape.WriteNull(); } else { _w2.Write(tape, v2); }
        global::System.String? v3 = value.Version;
        if (v3 == null) { tape.WriteNull(); } else { _w3.Write(tape, v3); }
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        // Four schemas, one for each name in the constructor arrays.
        return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.InstalledAppInfo ReadMembers(ref JSTapeReader reader)
    {
        var obj = new JalviVan.SpawnJS.JSObjects.InstalledAppInfo();
        // Reads follow the write order exactly; a null result for any of the four leaves that
        // property as the new InstalledAppInfo had it.
        global::System.String? t0 = _r0.Read(ref reader);
        if (t0 != null) { obj.Id = t0; }

        global::System.String? t1 = _r1.Read(ref reader);
        if (t1 != null) { obj.Platform = t1; }

        global::System.String? t2 = _r2.Read(ref reader);
        if (t2 != null) { obj.Url = t2; }

        global::System.String? t3 = _r3.Read(ref reader);
        if (t3 != null) { obj.Version = t3; }

        return obj;
    }
}
