/*
 * Converts an EncodingConfigurationAudio to and from a JSTape as four members: a content type
 * string, a channel count as a nullable int, and bitrate and sample rate as nullable floats.
 * Writing and reading visit the members in one shared order, each with its own JSPocoMember.
 * WriteMembers uses the _w set, while ReadMembers and ReadMemberSchemas use the _r set. A null
 * member is written with WriteAbsent, and a null read leaves the property as the parameterless
 * constructor set it.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EncodingConfigurationAudio : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio>
{
    private readonly JSPocoMember<global::System.String> _w0 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.Int32?> _w1 = new JSPocoMember<global::System.Int32?>();
    private readonly JSPocoMember<global::System.Single?> _w2 = new JSPocoMember<global::System.Single?>();
    private readonly JSPocoMember<global::System.Single?> _w3 = new JSPocoMember<global::System.Single?>();
    private readonly JSPocoMember<global::System.String> _r0 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.Int32?> _r1 = new JSPocoMember<global::System.Int32?>();
    private readonly JSPocoMember<global::System.Single?> _r2 = new JSPocoMember<global::System.Single?>();
    private readonly JSPocoMember<global::System.Single?> _r3 = new JSPocoMember<global::System.Single?>();

    /// <summary>
    /// The names come from CamelCase.ConvertName, which lowers the leading capital, so ContentType
    /// becomes contentType and Samplerate becomes samplerate; both arrays carry the same four names
    /// in member order.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_EncodingConfigurationAudio() : base(
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ContentType"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Channels"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Bitrate"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Samplerate") },
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("ContentType"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Channels"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Bitrate"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Samplerate") })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio value)
    {
        global::System.String v0 = value.ContentType;
        // ContentType is a plain string here, yet a null one is still sent to WriteAbsent rather
        // than passed to _w0.
        if (v0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, v0); }
        global::System.Nullable<global::System.Int32> v1 = value.Channels;
        if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
        global::System.Nullable<global::System.Single> v2 = value.Bitrate;
        if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
        global::System.Nullable<global::System.Single> v3 = value.Samplerate;
        if (v3 == null) { tape.WriteAbsent(); } else { _w3.Write(tape, v3); }
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        // Returns the read-side schemas in member order, one for each name in the constructor
        // arrays.
        return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio ReadMembers(ref JSTapeReader reader)
    {
        var obj = new JalviVan.SpawnJS.JSObjects.EncodingConfigurationAudio();
        // Each slot is read in the order WriteMembers wrote it, whether or not the result is then
        // kept.
        global::System.String t0 = _r0.Read(ref reader);
        if (t0 != null) { obj.ContentType = t0; }

        global::System.Nullable<global::System.Int32> t1 = _r1.Read(ref reader);
        if (t1 != null) { obj.Channels = t1; }

        global::System.Nullable<global::System.Single> t2 = _r2.Read(ref reader);
        if (t2 != null) { obj.Bitrate = t2; }

        global::System.Nullable<global::System.Single> t3 = _r3.Read(ref reader);
        if (t3 != null) { obj.Samplerate = t3; }

        return obj;
    }
}
