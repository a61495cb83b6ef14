/*
 * Converts a NotificationAction to and from a JSTape as three strings, action, title and icon, in
 * that order. WriteMembers writes each through its _w member, or calls WriteAbsent when it is
 * null. ReadMembers reads the same slots through the _r members and sets only non-null results,
 * and ReadMemberSchemas gives the _r schemas in that order.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_NotificationAction : JSPocoCodec<JalviVan.SpawnJS.JSObjects.NotificationAction>
{
    private readonly JSPocoMember<global::System.String> _w0 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.String?> _w1 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _w2 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String> _r0 = new JSPocoMember<global::System.String>();
    private readonly JSPocoMember<global::System.String?> _r1 = new JSPocoMember<global::System.String?>();
    private readonly JSPocoMember<global::System.String?> _r2 = new JSPocoMember<global::System.String?>();

    /// <summary>
    /// ConvertName turns Action, Title and Icon into action, title and icon, listed identically in
    /// both arrays.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_NotificationAction() : base(
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Action"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Title"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Icon") },
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Action"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Title"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Icon") })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.NotificationAction value)
    {
        global::System.String v0 = value.Action;
        // Action is typed as a non-nullable string and Title and Icon as nullable ones, yet all
        // three get the same null check and go to WriteAbsent.
        if (v0 == null) { tape.WriteAbsent(); } else { _w0.Write(tape, v0); }
        global::System.String? v1 = value.Title;
        if (v1 == null) { tape.WriteAbsent(); } else { _w1.Write(tape, v1); }
        global::System.String? v2 = value.Icon;
        if (v2 == null) { tape.WriteAbsent(); } else { _w2.Write(tape, v2); }
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.NotificationAction ReadMembers(ref JSTapeReader reader)
    {
        var obj = new JalviVan.SpawnJS.JSObjects.NotificationAction();
        // A null Action read leaves the property as the constructor set it, and Title and Icon
        // follow the same rule.
        global::System.String t0 = _r0.Read(ref reader);
        if (t0 != null) { obj.Action = t0; }

        global::System.String? t1 = _r1.Read(ref reader);
        if (t1 != null) { obj.Title = t1; }

        global::System.String? t2 = _r2.Read(ref reader);
        if (t2 != null) { obj.Icon = t2; }

        return obj;
    }
}
