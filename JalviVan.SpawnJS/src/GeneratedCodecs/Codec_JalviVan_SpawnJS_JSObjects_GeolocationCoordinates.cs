/*
 * Converts a GeolocationCoordinates to and from a JSTape as seven double members. Latitude,
 * longitude and accuracy are plain doubles, while altitude, altitude accuracy, heading and speed
 * are nullable. Unlike the optional members of the other codecs here, a null nullable member is
 * written with WriteNull rather than WriteAbsent. WriteMembers and ReadMembers walk the members in
 * the same order through paired _w and _r JSPocoMember instances, and ReadMemberSchemas hands the
 * _r schemas to the base class in that order.
 */
namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_GeolocationCoordinates : JSPocoCodec<JalviVan.SpawnJS.JSObjects.GeolocationCoordinates>
{
    private readonly JSPocoMember<global::System.Double> _w0 = new JSPocoMember<global::System.Double>();
    private readonly JSPocoMember<global::System.Double> _w1 = new JSPocoMember<global::System.Double>();
    private readonly JSPocoMember<global::System.Double?> _w2 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double> _w3 = new JSPocoMember<global::System.Double>();
    private readonly JSPocoMember<global::System.Double?> _w4 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double?> _w5 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double?> _w6 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double> _r0 = new JSPocoMember<global::System.Double>();
    private readonly JSPocoMember<global::System.Double> _r1 = new JSPocoMember<global::System.Double>();
    private readonly JSPocoMember<global::System.Double?> _r2 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double> _r3 = new JSPocoMember<global::System.Double>();
    private readonly JSPocoMember<global::System.Double?> _r4 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double?> _r5 = new JSPocoMember<global::System.Double?>();
    private readonly JSPocoMember<global::System.Double?> _r6 = new JSPocoMember<global::System.Double?>();

    /// <summary>
    /// CamelCase.ConvertName turns AltitudeAccuracy into altitudeAccuracy and Latitude into
    /// latitude. The seven names in each array follow the write and read order, so inserting one
    /// means inserting it at the same index everywhere.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_GeolocationCoordinates() : base(
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Latitude"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Longitude"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Altitude"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Accuracy"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("AltitudeAccuracy"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Heading"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Speed") },
        new string[] { global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Latitude"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Longitude"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Altitude"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Accuracy"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("AltitudeAccuracy"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Heading"), global::System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Speed") })
    {
    }

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.GeolocationCoordinates value)
    {
        // Latitude, Longitude and Accuracy are non-nullable doubles, so they are written with no
        // null check; a zero value is written as zero, not skipped.
        global::System.Double v0 = value.Latitude;
        _w0.Write(tape, v0);
        global::System.Double v1 = value.Longitude;
        _w1.Write(tape, v1);
        global::System.Nullable<global::System.Double> v2 = value.Altitude;
        // A null Altitude goes through WriteNull. AltitudeAccuracy, Heading and Speed below follow
        // the same rule, while the other codecs in this set use WriteAbsent for their optional
        // members.
        if (v2 == null) { tape.WriteNull(); } else { _w2.Write(tape, v2); }
        global::System.Double v3 = value.Accuracy;
        _w3.Write(tape, v3);
        global::System.Nullable<global::System.Double> v4 = value.AltitudeAccuracy;
        if (v4 == null) { tape.WriteNull(); } else { _w4.Write(tape, v4); }
        global::System.Nullable<global::System.Double> v5 = value.Heading;
        if (v5 == null) { tape.WriteNull(); } else { _w5.Write(tape, v5); }
        global::System.Nullable<global::System.Double> v6 = value.Speed;
        if (v6 == null) { tape.WriteNull(); } else { _w6.Write(tape, v6); }
    }

    protected override JSSchema[] ReadMemberSchemas()
    {
        // Seven schemas, one per member, in the order of the names and of ReadMembers.
        return new JSSchema[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema };
    }

    public override JalviVan.SpawnJS.JSObjects.GeolocationCoordinates ReadMembers(ref JSTapeReader reader)
    {
        var obj = new JalviVan.SpawnJS.JSObjects.GeolocationCoordinates();
        // Non-nullable members are assigned straight from the read, so whatever _r0 returns, zero
        // included, replaces the constructor's Latitude.
        global::System.Double t0 = _r0.Read(ref reader);
        obj.Latitude = t0;

        global::System.Double t1 = _r1.Read(ref reader);
        obj.Longitude = t1;

        global::System.Nullable<global::System.Double> t2 = _r2.Read(ref reader);
        // Nullable members are assigned only when non-null; a null Altitude read leaves the
        // property at its initial value from the constructor.
        if (t2 != null) { obj.Altitude = t2; }

        global::System.Double t3 = _r3.Read(ref reader);
        obj.Accuracy = t3;

        global::System.Nullable<global::System.Double> t4 = _r4.Read(ref reader);
        if (t4 != null) { obj.AltitudeAccuracy = t4; }

        global::System.Nullable<global::System.Double> t5 = _r5.Read(ref reader);
        if (t5 != null) { obj.Heading = t5; }

        global::System.Nullable<global::System.Double> t6 = _r6.Read(ref reader);
        if (t6 != null) { obj.Speed = t6; }

        return obj;
    }
}
