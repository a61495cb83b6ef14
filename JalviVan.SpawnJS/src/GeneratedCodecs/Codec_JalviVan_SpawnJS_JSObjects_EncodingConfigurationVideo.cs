/*
 * Converts an EncodingConfigurationVideo to and from a JSTape as five members in a fixed order: a
 * content type string, width and height as nullable ints, and bitrate and framerate as nullable
 * floats. WriteMembers writes each member through its own _w JSPocoMember, or calls WriteAbsent
 * when it is null. ReadMembers reads the same slots back through the _r members and sets only the
 * properties that came back non-null. ReadMemberSchemas gives the base class the _r schemas in
 * that same order.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EncodingConfigurationVideo : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo>
{
    private readonly JSPocoMember<global::System.String> _w0 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.Int32?> _w1 = new JSPocoMember<global::System.Int32?>();
    private readonly JSPocoMember<global::System.Int32?> _w2 = new JSPocoMember<global::System.Int32?>();
    private readonly JSPocoMember<global::System.Single?> _w3 = new JSPocoMember<global::System.Single?>();
    private readonly JSPocoMember<global::System.Single?> _w4 = new JSPocoMember<global::System.Single?>();
    private readonly JSPocoMember<global::System.String> _r0 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.Int32?> _r1 = new JSPocoMember<global::System.Int32?>();
    private readonly JSPocoMember<global::System.Int32?> _r2 = new JSPocoMember<global::System.Int32?>();
    private readonly JSPocoMember<global::System.Single?> _r3 = new JSPocoMember<global::System.Single?>();
    private readonly JSPocoMember<global::System.Single?> _r4 = new JSPocoMember<global::System.Single?>();

    /// <summary>
    /// Names are built with CamelCase.ConvertName, so Width becomes width and Framerate becomes
    /// framerate. The write and read arrays hold the same five names, and a member added to the
    /// class must take the same position here, in both methods and in the schema array.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_EncodingConfigurationVideo() : base(
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ContentType"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Width"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Height"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Bitrate"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Framerate") },
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ContentType"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Width"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Height"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Bitrate"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Framerate") })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo value)
    {
        global::System.String v0 = value.ContentType;
        // Every member here, the string included, uses WriteAbsent for null; no member of this
        // type goes through WriteNull.
        if (v0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, v0); }
        global::System.Nullable<global::System.Int32> v1 = value.Width;
        if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
        global::System.Nullable<global::System.Int32> v2 = value.Height;
        if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
        global::System.Nullable<global::System.Single> v3 = value.Bitrate;
        if (v3 == null) { tape.WriteAbsent(); } else { _w3.Write(tape, v3); }
        global::System.Nullable<global::System.Single> v4 = value.Framerate;
        if (v4 == null) { tape.WriteAbsent(); } else { _w4.Write(tape, v4); }
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        // One schema per member, taken from the _r instances and in the write order.
        return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo ReadMembers(ref JSTapeReader reader)
    {
        // The object starts from its parameterless constructor, so any property whose slot reads
        // back null keeps that constructor's value, for example Width when the read returns no
        // width.
        var obj = new JalviVan.SpawnJS.JSObjects.EncodingConfigurationVideo();
        global::System.String t0 = _r0.Read(ref reader);
        if (t0 != null) { obj.ContentType = t0; }

        global::System.Nullable<global::System.Int32> t1 = _r1.Read(ref reader);
        if (t1 != null) { obj.Width = t1; }

        global::System.Nullable<global::System.Int32> t2 = _r2.Read(ref reader);
        if (t2 != null) { obj.Height = t2; }

        global::System.Nullable<global::System.Single> t3 = _r3.Read(ref reader);
        if (t3 != null) { obj.Bitrate = t3; }

        global::System.Nullable<global::System.Single> t4 = _r4.Read(ref reader);
        if (t4 != null) { obj.Framerate = t4; }

        return obj;
    }
}
