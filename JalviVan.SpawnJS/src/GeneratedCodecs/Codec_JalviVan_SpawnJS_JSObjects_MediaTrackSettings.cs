/*
 * Converts a MediaTrackSettings object to and from a JSTape through 27 optional members, from
 * DeviceId through WhiteBalanceMode. Each member has a position from 0 to 26. That position is
 * shared by the camelCase name in both constructor arrays, the writer field _wN, the reader field
 * _rN, the schema slot in ReadMemberSchemas and the order of the blocks in WriteMembers and
 * ReadMembers. Every member is nullable. A null is written as absent, and a null read leaves the
 * property as the constructor set it. Adding, removing or reordering a member means changing all
 * six places at the same index.
 */
using System.Numerics;
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;
using System.Runtime.CompilerServices;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaTrackSettings : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.MediaTrackSettings>
{
    /// <summary>
    /// Writer members, one per property in positional order. The type argument of each one matches
    /// the type of the property it writes: string for text, bool? for flags, double? and uint? for
    /// numbers, and EnumString&lt;WhiteBalanceModeEnum&gt; for the white balance mode.
    /// </summary>
    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _w1 = new();
    private readonly JSPocoMember<bool?> _w2 = new();
    private readonly JSPocoMember<double?> _w3 = new();
    private readonly JSPocoMember<bool?> _w4 = new();
    private readonly JSPocoMember<double?> _w5 = new();
    private readonly JSPocoMember<bool?> _w6 = new();
    private readonly JSPocoMember<uint?> _w7 = new();
    private readonly JSPocoMember<uint?> _w8 = new();
    private readonly JSPocoMember<double?> _w9 = new();
    private readonly JSPocoMember<string> _w10 = new();
    private readonly JSPocoMember<double?> _w11 = new();
    private readonly JSPocoMember<uint?> _w12 = new();
    private readonly JSPocoMember<uint?> _w13 = new();
    private readonly JSPocoMember<string> _w14 = new();
    private readonly JSPocoMember<string> _w15 = new();
    private readonly JSPocoMember<string> _w16 = new();
    private readonly JSPocoMember<bool?> _w17 = new();
    private readonly JSPocoMember<bool?> _w18 = new();
    private readonly JSPocoMember<double?> _w19 = new();
    private readonly JSPocoMember<double?> _w20 = new();
    private readonly JSPocoMember<double?> _w21 = new();
    private readonly JSPocoMember<double?> _w22 = new();
    private readonly JSPocoMember<double?> _w23 = new();
    private readonly JSPocoMember<double?> _w24 = new();
    private readonly JSPocoMember<double?> _w25 = new();
    private readonly JSPocoMember<EnumString<WhiteBalanceModeEnum>> _w26 = new();

    /// <summary>
    /// Reader members that mirror the writer fields one for one with the same type arguments.
    /// ReadMemberSchemas builds its schemas only from these fields.
    /// </summary>
    private readonly JSPocoMember<string> _r0 = new();
    private readonly JSPocoMember<string> _r1 = new();
    private readonly JSPocoMember<bool?> _r2 = new();
    private readonly JSPocoMember<double?> _r3 = new();
    private readonly JSPocoMember<bool?> _r4 = new();
    private readonly JSPocoMember<double?> _r5 = new();
    private readonly JSPocoMember<bool?> _r6 = new();
    private readonly JSPocoMember<uint?> _r7 = new();
    private readonly JSPocoMember<uint?> _r8 = new();
    private readonly JSPocoMember<double?> _r9 = new();
    private readonly JSPocoMember<string> _r10 = new();
    private readonly JSPocoMember<double?> _r11 = new();
    private readonly JSPocoMember<uint?> _r12 = new();
    private readonly JSPocoMember<uint?> _r13 = new();
    private readonly JSPocoMember<string> _r14 = new();
    private readonly JSPocoMember<string> _r15 = new();
    private readonly JSPocoMember<string> _r16 = new();
    private readonly JSPocoMember<bool?> _r17 = new();
    private readonly JSPocoMember<bool?> _r18 = new();
    private readonly JSPocoMember<double?> _r19 = new();
    private readonly JSPocoMember<double?> _r20 = new();
    private readonly JSPocoMember<double?> _r21 = new();
    private readonly JSPocoMember<double?> _r22 = new();
    private readonly JSPocoMember<double?> _r23 = new();
    private readonly JSPocoMember<double?> _r24 = new();
    private readonly JSPocoMember<double?> _r25 = new();
    private readonly JSPocoMember<EnumString<WhiteBalanceModeEnum>> _r26 = new();

    /// <summary>
    /// Both arrays hold the same 27 names, produced by JsonNamingPolicy.CamelCase. For example,
    /// "DeviceId" becomes "deviceId", "AspectRatio" becomes "aspectRatio" and "WhiteBalanceMode"
    /// becomes "whiteBalanceMode". The name at index k belongs to _wk and _rk, so index 9 is
    /// "aspectRatio" with _w9 and _r9.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_MediaTrackSettings() : base(
        new[] { JsonNamingPolicy.CamelCase.ConvertName("DeviceId"), JsonNamingPolicy.CamelCase.ConvertName("GroupId"), JsonNamingPolicy.CamelCase.ConvertName("AutoGainControl"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("EchoCancellation"), JsonNamingPolicy.CamelCase.ConvertName("Latency"), JsonNamingPolicy.CamelCase.ConvertName("NoiseSuppression"), JsonNamingPolicy.CamelCase.ConvertName("SampleRate"), JsonNamingPolicy.CamelCase.ConvertName("SampleSize"), JsonNamingPolicy.CamelCase.ConvertName("AspectRatio"), JsonNamingPolicy.CamelCase.ConvertName("FacingMode"), JsonNamingPolicy.CamelCase.ConvertName("FrameRate"), JsonNamingPolicy.CamelCase.ConvertName("Height"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("ResizeMode"), JsonNamingPolicy.CamelCase.ConvertName("Cursor"), JsonNamingPolicy.CamelCase.ConvertName("DisplaySurface"), JsonNamingPolicy.CamelCase.ConvertName("LogicalSurface"), JsonNamingPolicy.CamelCase.ConvertName("BackgroundBlur"), JsonNamingPolicy.CamelCase.ConvertName("Brightness"), JsonNamingPolicy.CamelCase.ConvertName("ColorTemperature"), JsonNamingPolicy.CamelCase.ConvertName("Contrast"), JsonNamingPolicy.CamelCase.ConvertName("ExposureCompensation"), JsonNamingPolicy.CamelCase.ConvertName("ExposureTime"), JsonNamingPolicy.CamelCase.ConvertName("Saturation"), JsonNamingPolicy.CamelCase.ConvertName("Sharpness"), JsonNamingPolicy.CamelCase.ConvertName("WhiteBalanceMode") },
        new[] { JsonNamingPolicy.CamelCase.ConvertName("DeviceId"), JsonNamingPolicy.CamelCase.ConvertName("GroupId"), JsonNamingPolicy.CamelCase.ConvertName("AutoGainControl"), JsonNamingPolicy.CamelCase.ConvertName("ChannelCount"), JsonNamingPolicy.CamelCase.ConvertName("EchoCancellation"), JsonNamingPolicy.CamelCase.ConvertName("Latency"), JsonNamingPolicy.CamelCase.ConvertName("NoiseSuppression"), JsonNamingPolicy.CamelCase.ConvertName("SampleRate"), JsonNamingPolicy.CamelCase.ConvertName("SampleSize"), JsonNamingPolicy.CamelCase.ConvertName("AspectRatio"), JsonNamingPolicy.CamelCase.ConvertName("FacingMode"), JsonNamingPolicy.CamelCase.ConvertName("FrameRate"), JsonNamingPolicy.CamelCase.ConvertName("Height"), JsonNamingPolicy.CamelCase.ConvertName("Width"), JsonNamingPolicy.CamelCase.ConvertName("ResizeMode"), JsonNamingPolicy.CamelCase.ConvertName("Cursor"), JsonNamingPolicy.CamelCase.ConvertName("DisplaySurface"), JsonNamingPolicy.CamelCase.ConvertName("LogicalSurface"), JsonNamingPolicy.CamelCase.ConvertName("BackgroundBlur"), JsonNamingPolicy.CamelCase.ConvertName("Brightness"), JsonNamingPolicy.CamelCase.ConvertName("ColorTemperature"), JsonNamingPolicy.CamelCase.ConvertName("Contrast"), JsonNamingPolicy.CamelCase.ConvertName("ExposureCompensation"), JsonNamingPolicy.CamelCase.ConvertName("ExposureTime"), JsonNamingPolicy.CamelCase.ConvertName("Saturation"), JsonNamingPolicy.CamelCase.ConvertName("Sharpness"), JsonNamingPolicy.CamelCase.ConvertName("WhiteBalanceMode") })
    {
    }

    /// <summary>
    /// Writes all 27 members in index order. Each block reads one property into a local and writes
    /// it through the matching _wN. No member here uses WriteNull: every null property is written
    /// with WriteAbsent, so a settings object with only Width set still takes 27 write calls, 26 of
    /// them WriteAbsent.
    /// </summary>
    public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.MediaTrackSettings value)
    {
        {
            // DeviceId is optional like every other member here. A null id produces WriteAbsent,
            // and any other string, empty included, goes through _w0.
            string? v = value.DeviceId;
            if (v is null) { tape.WriteAbsent(); } else { _w0.Write(tape, v); }
        }
        {
            string? v = value.GroupId;
            if (v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, v); }
        }
        {
            bool? v = value.AutoGainControl;
            if (v is null) { tape.WriteAbsent(); } else { _w2.Write(tape, v); }
        }
        {
            // ChannelCount is carried as double? on this side, which matches _w3 and _r3. A
            // channel count of 2 is therefore written as the double 2.0.
            double? v = value.ChannelCount;
            if (v is null) { tape.WriteAbsent(); } else { _w3.Write(tape, v); }
        }
        {
            bool? v = value.EchoCancellation;
            if (v is null) { tape.WriteAbsent(); } else { _w4.Write(tape, v); }
        }
        {
            double? v = value.Latency;
            if (v is null) { tape.WriteAbsent(); } else { _w5.Write(tape, v); }
        }
        {
            bool? v = value.NoiseSuppression;
            if (v is null) { tape.WriteAbsent(); } else { _w6.Write(tape, v); }
        }
        {
            // SampleRate is a uint?, so it cannot be negative. A value of 48000 goes through _w7,
            // and null writes nothing.
            uint? v = value.SampleRate;
            if (v is null) { tape.WriteAbsent(); } else { _w7.Write(tape, v); }
        }
        {
            uint? v = value.SampleSize;
            if (v is null) { tape.WriteAbsent(); } else { _w8.Write(tape, v); }
        }
        {
            double? v = value.AspectRatio;
            if (v is null) { tape.WriteAbsent(); } else { _w9.Write(tape, v); }
        }
        {
            // FacingMode is a plain string here rather than an EnumString, unlike
            // WhiteBalanceMode. Its text is passed on through _w10 without any mapping.
            string? v = value.FacingMode;
            if (v is null) { tape.WriteAbsent(); } else { _w10.Write(tape, v); }
        }
        {
            double? v = value.FrameRate;
            if (v is null) { tape.WriteAbsent(); } else { _w11.Write(tape, v); }
        }
        {
            // Height and Width are uint? members at indexes 12 and 13. Each is written or left
            // absent on its own, so a settings object can carry one without the other.
            uint? v = value.Height;
            if (v is null) { tape.WriteAbsent(); } else { _w12.Write(tape, v); }
        }
        {
            uint? v = value.Width;
            if (v is null) { tape.WriteAbsent(); } else { _w13.Write(tape, v); }
        }
        {
            string? v = value.ResizeMode;
            if (v is null) { tape.WriteAbsent(); } else { _w14.Write(tape, v); }
        }
        {
            string? v = value.Cursor;
            if (v is null) { tape.WriteAbsent(); } else { _w15.Write(tape, v); }
        }
        {
            string? v = value.DisplaySurface;
            if (v is null) { tape.WriteAbsent(); } else { _w16.Write(tape, v); }
        }
        {
            bool? v = value.LogicalSurface;
            if (v is null) { tape.WriteAbsent(); } else { _w17.Write(tape, v); }
        }
        {
            bool? v = value.BackgroundBlur;
            if (v is null) { tape.WriteAbsent(); } else { _w18.Write(tape, v); }
        }
        {
            double? v = value.Brightness;
            if (v is null) { tape.WriteAbsent(); } else { _w19.Write(tape, v); }
        }
        {
            double? v = value.ColorTemperature;
            if (v is null) { tape.WriteAbsent(); } else { _w20.Write(tape, v); }
        }
        {
            double? v = value.Contrast;
            if (v is null) { tape.WriteAbsent(); } else { _w21.Write(tape, v); }
        }
        {
            double? v = value.ExposureCompensation;
            if (v is null) { tape.WriteAbsent(); } else { _w22.Write(tape, v); }
        }
        {
            double? v = value.ExposureTime;
            if (v is null) { tape.WriteAbsent(); } else { _w23.Write(tape, v); }
        }
        {
            double? v = value.Saturation;
            if (v is null) { tape.WriteAbsent(); } else { _w24.Write(tape, v); }
        }
        {
            double? v = value.Sharpness;
            if (v is null) { tape.WriteAbsent(); } else { _w25.Write(tape, v); }
        }
        {
            // WhiteBalanceMode is the one member wrapped in EnumString<WhiteBalanceModeEnum>. Its
            // null check still sends a missing mode to WriteAbsent, and a present one goes to
            // _w26.
            EnumString<WhiteBalanceModeEnum>? v = value.WhiteBalanceMode;
            if (v is null) { tape.WriteAbsent(); } else { _w26.Write(tape, v); }
        }
    }

    /// <summary>
    /// Returns 27 schemas from _r0 through _r26 in index order, so schema k lines up with the name
    /// at index k in the constructor arrays.
    /// </summary>
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema, _r10.Schema, _r11.Schema, _r12.Schema, _r13.Schema, _r14.Schema, _r15.Schema, _r16.Schema, _r17.Schema, _r18.Schema, _r19.Schema, _r20.Schema, _r21.Schema, _r22.Schema, _r23.Schema, _r24.Schema, _r25.Schema, _r26.Schema };

    /// <summary>
    /// Creates a new MediaTrackSettings and reads the 27 members in index order. The reader is
    /// passed by ref, so each Read moves through it in turn, and the order of these blocks decides
    /// which value is assigned to which property.
    /// </summary>
    public override global::JalviVan.SpawnJS.JSObjects.MediaTrackSettings ReadMembers(ref JSTapeReader reader)
    {
        var value = new global::JalviVan.SpawnJS.JSObjects.MediaTrackSettings();
        {
            // Each block assigns only when the result is non-null. A member that is missing or
            // null keeps whatever the parameterless constructor gave it, instead of being set to
            // null here.
            var v = _r0.Read(ref reader);
            if (v is not null) value.DeviceId = (string)v;
        }
        {
            var v = _r1.Read(ref reader);
            if (v is not null) value.GroupId = (string)v;
        }
        {
            var v = _r2.Read(ref reader);
            if (v is not null) value.AutoGainControl = (bool?)v;
        }
        {
            // The value read for ChannelCount is cast to double?, matching _r3. A stored 2
            // therefore comes back as 2.0.
            var v = _r3.Read(ref reader);
            if (v is not null) value.ChannelCount = (double?)v;
        }
        {
            var v = _r4.Read(ref reader);
            if (v is not null) value.EchoCancellation = (bool?)v;
        }
        {
            var v = _r5.Read(ref reader);
            if (v is not null) value.Latency = (double?)v;
        }
        {
            var v = _r6.Read(ref reader);
            if (v is not null) value.NoiseSuppression = (bool?)v;
        }
        {
            // SampleRate and SampleSize come back as uint? from _r7 and _r8, the same type they
            // were written with.
            var v = _r7.Read(ref reader);
            if (v is not null) value.SampleRate = (uint?)v;
        }
        {
            var v = _r8.Read(ref reader);
            if (v is not null) value.SampleSize = (uint?)v;
        }
        {
            var v = _r9.Read(ref reader);
            if (v is not null) value.AspectRatio = (double?)v;
        }
        {
            var v = _r10.Read(ref reader);
            if (v is not null) value.FacingMode = (string)v;
        }
        {
            var v = _r11.Read(ref reader);
            if (v is not null) value.FrameRate = (double?)v;
        }
        {
            var v = _r12.Read(ref reader);
            if (v is not null) value.Height = (uint?)v;
        }
        {
            var v = _r13.Read(ref reader);
            if (v is not null) value.Width = (uint?)v;
        }
        {
            var v = _r14.Read(ref reader);
            if (v is not null) value.ResizeMode = (string)v;
        }
        {
            var v = _r15.Read(ref reader);
            if (v is not null) value.Cursor = (string)v;
        }
        {
            var v = _r16.Read(ref reader);
            if (v is not null) value.DisplaySurface = (string)v;
        }
        {
            var v = _r17.Read(ref reader);
            if (v is not null) value.LogicalSurface = (bool?)v;
        }
        {
            var v = _r18.Read(ref reader);
            if (v is not null) value.BackgroundBlur = (bool?)v;
        }
        {
            var v = _r19.Read(ref reader);
            if (v is not null) value.Brightness = (double?)v;
        }
        {
            var v = _r20.Read(ref reader);
            if (v is not null) value.ColorTemperature = (double?)v;
        }
        {
            var v = _r21.Read(ref reader);
            if (v is not null) value.Contrast = (double?)v;
        }
        {
            var v = _r22.Read(ref reader);
            if (v is not null) value.ExposureCompensation = (double?)v;
        }
        {
            var v = _r23.Read(ref reader);
            if (v is not null) value.ExposureTime = (double?)v;
        }
        {
            var v = _r24.Read(ref reader);
            if (v is not null) value.Saturation = (double?)v;
        }
        {
            var v = _r25.Read(ref reader);
            if (v is not null) value.Sharpness = (double?)v;
        }
        {
            var v = _r26.Read(ref reader);
            // This is the last read, at index 26. Its cast to EnumString<WhiteBalanceModeEnum>?
            // matches the type argument of _r26.
            if (v is not null) value.WhiteBalanceMode = (EnumString<WhiteBalanceModeEnum>?)v;
        }
        // The returned object has only the members that were non-null on the reader set. All
        // others keep their constructor values.
        return value;
    }

}
