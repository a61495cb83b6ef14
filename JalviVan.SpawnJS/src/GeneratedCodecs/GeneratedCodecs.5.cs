/*
 * Converts several plain data objects for audio and video chunks, decoder and encoder settings,
 * colour space options and callback holders to and from a JSTape. Each sealed codec extends
 * JSPocoCodec<T> and owns one write-side and one read-side JSPocoMember per property. The
 * constructor passes the base two lists of property names in a fixed order, and WriteMembers,
 * ReadMemberSchemas and ReadMembers all walk the properties in that same order, so a change to one
 * must be mirrored in all of them. Writing makes one call per property, turning a missing optional
 * value into either a null or an absent marker, depending on the codec and the property. Reading
 * starts from a new instance and assigns only non-null results, so a skipped property keeps
 * whatever the new instance already holds.
 */
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;
using System.Runtime.CompilerServices;

namespace JalviVan.SpawnJS.GeneratedCodecs
{
/// <summary>
/// Codec for the audio chunk init object, with four members: type, timestamp, duration and data,
/// handled in that order by every method below.
/// </summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EncodedAudioChunkInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EncodedAudioChunkInit>
{
    /// <summary>
    /// Write-side members, one per property; _w0 through _w3 line up with "type", "timestamp",
    /// "duration" and "data" in the name lists.
    /// </summary>
    private readonly JSPocoMember<System.Nullable<JalviVan.SpawnJS.JSObjects.EncodedAudioChunkType>> _w0 = new JSPocoMember<System.Nullable<JalviVan.SpawnJS.JSObjects.EncodedAudioChunkType>>();
    private readonly JSPocoMember<long> _w1 = new JSPocoMember<long>();
    private readonly JSPocoMember<System.Nullable<long>> _w2 = new JSPocoMember<System.Nullable<long>>();
    private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer> _w3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer>();
    /// <summary>
    /// Read-side members, kept separate from the write side; their Schema values feed
    /// ReadMemberSchemas and their Read calls feed ReadMembers.
    /// </summary>
    private readonly JSPocoMember<System.Nullable<JalviVan.SpawnJS.JSObjects.EncodedAudioChunkType>> _r0 = new JSPocoMember<System.Nullable<JalviVan.SpawnJS.JSObjects.EncodedAudioChunkType>>();
    private readonly JSPocoMember<long> _r1 = new JSPocoMember<long>();
    private readonly JSPocoMember<System.Nullable<long>> _r2 = new JSPocoMember<System.Nullable<long>>();
    private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer> _r3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer>();
    /// <summary>
    /// Both arrays hold the same four names in the same order; index 0 is the first value written
    /// and read, and index 3 is the last.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_EncodedAudioChunkInit()
        : base(new[] { "type", "timestamp", "duration", "data" }, new[] { "type", "timestamp", "duration", "data" })
    {
    }
    /// <summary>
    /// Makes exactly one tape call per property, in name order, so the position of each value on
    /// the tape matches its index in the name list.
    /// </summary>
    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EncodedAudioChunkInit value)
    {
        var v0 = value.Type;
        // A Type without a value goes to the tape as null rather than absent; otherwise the
        // Nullable itself, not its unwrapped value, is handed to _w0.
        if (!v0.HasValue) tape.WriteNull(); else _w0.Write(tape, v0);
        var v1 = value.Timestamp;
        // Timestamp is a plain long with no null path, so it is always written, even when it is 0.
        _w1.Write(tape, v1);
        var v2 = value.Duration;
        // A missing Duration is also written as null, so an unset Duration and an unset Type look
        // alike on the tape.
        if (!v2.HasValue) tape.WriteNull(); else _w2.Write(tape, v2);
        var v3 = value.Data;
        // Data is a reference type; a null reference becomes a tape null, like the two optional
        // value-type members above.
        if (v3 is null) tape.WriteNull(); else _w3.Write(tape, v3);
    }
    /// <summary>
    /// The schema order must match the Read order in ReadMembers; swapping two entries would pair a
    /// schema with the wrong value.
    /// </summary>
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
    public override JalviVan.SpawnJS.JSObjects.EncodedAudioChunkInit ReadMembers(ref JSTapeReader reader)
    {
        // Any property not assigned below keeps the value this freshly constructed instance starts
        // with.
        var instance = new JalviVan.SpawnJS.JSObjects.EncodedAudioChunkInit();
        // The reader is passed by ref, so the position one Read leaves is where the next Read
        // starts; the four reads must stay in name order.
        var v0 = _r0.Read(ref reader);
        // On a Nullable, "is not null" tests HasValue, so a null result leaves Type as it is
        // instead of overwriting it.
        if (v0 is not null) instance.Type = v0;
        var v1 = _r1.Read(ref reader);
        // Timestamp is assigned unconditionally, because reading a long always yields a value.
        instance.Timestamp = v1;
        var v2 = _r2.Read(ref reader);
        if (v2 is not null) instance.Duration = v2;
        var v3 = _r3.Read(ref reader);
        // A null ArrayBuffer result leaves Data at the instance's starting value.
        if (v3 is not null) instance.Data = v3;
        return instance;
    }
}

/// <summary>
/// The video chunk counterpart of the audio codec: the same four names, order and null handling,
/// with only the Type enum differing.
/// </summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_EncodedVideoChunkInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.EncodedVideoChunkInit>
{
    private readonly JSPocoMember<System.Nullable<JalviVan.SpawnJS.JSObjects.EncodedVideoChunkType>> _w0 = new JSPocoMember<System.Nullable<JalviVan.SpawnJS.JSObjects.EncodedVideoChunkType>>();
    private readonly JSPocoMember<long> _w1 = new JSPocoMember<long>();
    private readonly JSPocoMember<System.Nullable<long>> _w2 = new JSPocoMember<System.Nullable<long>>();
    private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer> _w3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer>();
    private readonly JSPocoMember<System.Nullable<JalviVan.SpawnJS.JSObjects.EncodedVideoChunkType>> _r0 = new JSPocoMember<System.Nullable<JalviVan.SpawnJS.JSObjects.EncodedVideoChunkType>>();
    private readonly JSPocoMember<long> _r1 = new JSPocoMember<long>();
    private readonly JSPocoMember<System.Nullable<long>> _r2 = new JSPocoMember<System.Nullable<long>>();
    private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer> _r3 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.ArrayBuffer>();
    public Codec_JalviVan_SpawnJS_JSObjects_EncodedVideoChunkInit()
        : base(new[] { "type", "timestamp", "duration", "data" }, new[] { "type", "timestamp", "duration", "data" })
    {
    }
    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.EncodedVideoChunkInit value)
    {
        var v0 = value.Type;
        // As in the audio codec, a missing Type is written as null, not absent.
        if (!v0.HasValue) tape.WriteNull(); else _w0.Write(tape, v0);
        var v1 = value.Timestamp;
        _w1.Write(tape, v1);
        var v2 = value.Duration;
        // A missing Duration is written as null, keeping the tape layout identical to the audio
        // chunk codec.
        if (!v2.HasValue) tape.WriteNull(); else _w2.Write(tape, v2);
        var v3 = value.Data;
        if (v3 is null) tape.WriteNull(); else _w3.Write(tape, v3);
    }
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
    public override JalviVan.SpawnJS.JSObjects.EncodedVideoChunkInit ReadMembers(ref JSTapeReader reader)
    {
        // Properties skipped below keep the values the new instance starts with.
        var instance = new JalviVan.SpawnJS.JSObjects.EncodedVideoChunkInit();
        var v0 = _r0.Read(ref reader);
        if (v0 is not null) instance.Type = v0;
        var v1 = _r1.Read(ref reader);
        // Timestamp is assigned even when the read value is 0, since long has no null state to
        // test.
        instance.Timestamp = v1;
        var v2 = _r2.Read(ref reader);
        if (v2 is not null) instance.Duration = v2;
        var v3 = _r3.Read(ref reader);
        if (v3 is not null) instance.Data = v3;
        return instance;
    }
}

/// <summary>
/// Codec for colour space options, where all four members are optional and a missing one is written
/// as absent rather than null.
/// </summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoColorSpaceOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoColorSpaceOptions>
{
    private readonly JSPocoMember<string?> _w0 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _w1 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _w2 = new JSPocoMember<string?>();
    private readonly JSPocoMember<System.Nullable<bool>> _w3 = new JSPocoMember<System.Nullable<bool>>();
    private readonly JSPocoMember<string?> _r0 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _r1 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _r2 = new JSPocoMember<string?>();
    private readonly JSPocoMember<System.Nullable<bool>> _r3 = new JSPocoMember<System.Nullable<bool>>();
    /// <summary>
    /// The names are derived at construction by the camel-case naming policy: "Primaries" becomes
    /// "primaries" and "FullRange" becomes "fullRange", so the tape names follow the C# property
    /// names only through this conversion.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_VideoColorSpaceOptions()
        : base(new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Primaries"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Transfer"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Matrix"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("FullRange") }, new[] { System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Primaries"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Transfer"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("Matrix"), System.Text.Json.JsonNamingPolicy.CamelCase.ConvertName("FullRange") })
    {
    }
    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoColorSpaceOptions value)
    {
        var v0 = value.Primaries;
        // A null string goes to WriteAbsent; unlike the chunk codecs, this codec never calls
        // WriteNull.
        if (v0 is null) tape.WriteAbsent(); else _w0.Write(tape, v0);
        var v1 = value.Transfer;
        if (v1 is null) tape.WriteAbsent(); else _w1.Write(tape, v1);
        var v2 = value.Matrix;
        if (v2 is null) tape.WriteAbsent(); else _w2.Write(tape, v2);
        var v3 = value.FullRange;
        // FullRange is bool?, so false has a value and is written; only a missing value is written
        // as absent.
        if (!v3.HasValue) tape.WriteAbsent(); else _w3.Write(tape, v3);
    }
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };
    public override JalviVan.SpawnJS.JSObjects.VideoColorSpaceOptions ReadMembers(ref JSTapeReader reader)
    {
        // Each property keeps this instance's starting value when its read result is null.
        var instance = new JalviVan.SpawnJS.JSObjects.VideoColorSpaceOptions();
        var v0 = _r0.Read(ref reader);
        if (v0 is not null) instance.Primaries = v0;
        var v1 = _r1.Read(ref reader);
        if (v1 is not null) instance.Transfer = v1;
        var v2 = _r2.Read(ref reader);
        if (v2 is not null) instance.Matrix = v2;
        var v3 = _r3.Read(ref reader);
        // Any null result from _r3 leaves FullRange untouched, so an explicit false must come back
        // as a value for it to be set.
        if (v3 is not null) instance.FullRange = v3;
        return instance;
    }
}

/// <summary>
/// Codec for the decoder init object, whose two members carry callbacks; the instance is created
/// through an UnsafeAccessor constructor instead of new.
/// </summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoDecoderInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoDecoderInit>
{
    /// <summary>
    /// UnsafeAccessor with the Constructor kind binds this extern method to the return type's
    /// parameterless constructor and calls it even when that constructor is not accessible from
    /// this class.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.VideoDecoderInit Construct();
    /// <summary>
    /// Output carries a callback taking a VideoFrame, and Error carries one taking a DOMException;
    /// each is written and read through its own member.
    /// </summary>
    private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.VideoFrame>> _w0 = new JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.VideoFrame>>();
    private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>> _w1 = new JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>>();
    private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.VideoFrame>> _r0 = new JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.VideoFrame>>();
    private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>> _r1 = new JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>>();
    public Codec_JalviVan_SpawnJS_JSObjects_VideoDecoderInit()
        : base(new[] { "output", "error" }, new[] { "output", "error" })
    {
    }
    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoDecoderInit value)
    {
        var v0 = value.Output;
        // A null Output callback is written as null rather than absent, and the same applies to
        // Error below.
        if (v0 is null) tape.WriteNull(); else _w0.Write(tape, v0);
        var v1 = value.Error;
        if (v1 is null) tape.WriteNull(); else _w1.Write(tape, v1);
    }
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };
    public override JalviVan.SpawnJS.JSObjects.VideoDecoderInit ReadMembers(ref JSTapeReader reader)
    {
        // Construct() stands in for new here; the encoder init codec further down uses the same
        // pattern.
        var instance = Construct();
        var v0 = _r0.Read(ref reader);
        // A null callback result leaves Output as the constructor left it.
        if (v0 is not null) instance.Output = v0;
        var v1 = _r1.Read(ref reader);
        if (v1 is not null) instance.Error = v1;
        return instance;
    }
}

/// <summary>
/// Codec for decoder configuration, with eight members; only Codec is written as null when missing,
/// and the other seven are written as absent.
/// </summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoDecoderConfig : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoDecoderConfig>
{
    private readonly JSPocoMember<string?> _w0 = new JSPocoMember<string?>();
    /// <summary>
    /// Description is a Union of ArrayBuffer, DataView or byte[]; the nullable Union as a whole is
    /// checked for null and passed to _w1.
    /// </summary>
    private readonly JSPocoMember<Union<JalviVan.SpawnJS.JSObjects.ArrayBuffer, JalviVan.SpawnJS.JSObjects.DataView, byte[]>?> _w1 = new JSPocoMember<Union<JalviVan.SpawnJS.JSObjects.ArrayBuffer, JalviVan.SpawnJS.JSObjects.DataView, byte[]>?>();
    private readonly JSPocoMember<System.Nullable<int>> _w2 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<System.Nullable<int>> _w3 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<System.Nullable<int>> _w4 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<System.Nullable<int>> _w5 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<string?> _w6 = new JSPocoMember<string?>();
    private readonly JSPocoMember<System.Nullable<bool>> _w7 = new JSPocoMember<System.Nullable<bool>>();
    private readonly JSPocoMember<string?> _r0 = new JSPocoMember<string?>();
    private readonly JSPocoMember<Union<JalviVan.SpawnJS.JSObjects.ArrayBuffer, JalviVan.SpawnJS.JSObjects.DataView, byte[]>?> _r1 = new JSPocoMember<Union<JalviVan.SpawnJS.JSObjects.ArrayBuffer, JalviVan.SpawnJS.JSObjects.DataView, byte[]>?>();
    private readonly JSPocoMember<System.Nullable<int>> _r2 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<System.Nullable<int>> _r3 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<System.Nullable<int>> _r4 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<System.Nullable<int>> _r5 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<string?> _r6 = new JSPocoMember<string?>();
    private readonly JSPocoMember<System.Nullable<bool>> _r7 = new JSPocoMember<System.Nullable<bool>>();
    public Codec_JalviVan_SpawnJS_JSObjects_VideoDecoderConfig()
        : base(new[] { "codec", "description", "codedWidth", "codedHeight", "displayAspectWidth", "displayAspectHeight", "hardwareAcceleration", "optimizeForLatency" }, new[] { "codec", "description", "codedWidth", "codedHeight", "displayAspectWidth", "displayAspectHeight", "hardwareAcceleration", "optimizeForLatency" })
    {
    }
    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoDecoderConfig value)
    {
        var v0 = value.Codec;
        // Codec is the only member of this codec whose missing value becomes a tape null rather
        // than absent.
        if (v0 is null) tape.WriteNull(); else _w0.Write(tape, v0);
        var v1 = value.Description;
        // A null Description union is written as absent, so it is not mixed up with an explicit
        // null.
        if (v1 is null) tape.WriteAbsent(); else _w1.Write(tape, v1);
        var v2 = value.CodedWidth;
        // The coded and display sizes are int?, so a width of 0 has a value and is written, while
        // an unset one is absent.
        if (!v2.HasValue) tape.WriteAbsent(); else _w2.Write(tape, v2);
        var v3 = value.CodedHeight;
        if (!v3.HasValue) tape.WriteAbsent(); else _w3.Write(tape, v3);
        var v4 = value.DisplayAspectWidth;
        if (!v4.HasValue) tape.WriteAbsent(); else _w4.Write(tape, v4);
        var v5 = value.DisplayAspectHeight;
        if (!v5.HasValue) tape.WriteAbsent(); else _w5.Write(tape, v5);
        var v6 = value.HardwareAcceleration;
        // HardwareAcceleration is a plain string; null becomes absent, and any non-null text,
        // including an empty string, is written.
        if (v6 is null) tape.WriteAbsent(); else _w6.Write(tape, v6);
        var v7 = value.OptimizeForLatency;
        if (!v7.HasValue) tape.WriteAbsent(); else _w7.Write(tape, v7);
    }
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema };
    public override JalviVan.SpawnJS.JSObjects.VideoDecoderConfig ReadMembers(ref JSTapeReader reader)
    {
        // All eight properties are optional on the read side, so each is set only when its read
        // result is not null.
        var instance = new JalviVan.SpawnJS.JSObjects.VideoDecoderConfig();
        var v0 = _r0.Read(ref reader);
        if (v0 is not null) instance.Codec = v0;
        var v1 = _r1.Read(ref reader);
        // A null Union result leaves Description at the instance's starting value.
        if (v1 is not null) instance.Description = v1;
        var v2 = _r2.Read(ref reader);
        if (v2 is not null) instance.CodedWidth = v2;
        var v3 = _r3.Read(ref reader);
        if (v3 is not null) instance.CodedHeight = v3;
        var v4 = _r4.Read(ref reader);
        if (v4 is not null) instance.DisplayAspectWidth = v4;
        var v5 = _r5.Read(ref reader);
        if (v5 is not null) instance.DisplayAspectHeight = v5;
        var v6 = _r6.Read(ref reader);
        if (v6 is not null) instance.HardwareAcceleration = v6;
        var v7 = _r7.Read(ref reader);
        // OptimizeForLatency is set only when the read result has a value; false counts as a
        // value.
        if (v7 is not null) instance.OptimizeForLatency = v7;
        return instance;
    }
}

/// <summary>
/// Codec for the decoder support result, pairing a required bool with a nested decoder
/// configuration.
/// </summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoDecoderSupport : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoDecoderSupport>
{
    private readonly JSPocoMember<bool> _w0 = new JSPocoMember<bool>();
    private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoDecoderConfig> _w1 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoDecoderConfig>();
    private readonly JSPocoMember<bool> _r0 = new JSPocoMember<bool>();
    private readonly JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoDecoderConfig> _r1 = new JSPocoMember<JalviVan.SpawnJS.JSObjects.VideoDecoderConfig>();
    public Codec_JalviVan_SpawnJS_JSObjects_VideoDecoderSupport()
        : base(new[] { "supported", "config" }, new[] { "supported", "config" })
    {
    }
    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoDecoderSupport value)
    {
        var v0 = value.Supported;
        // Supported is a plain bool, so false is written just like true.
        _w0.Write(tape, v0);
        var v1 = value.Config;
        // The nested config object is handed to _w1 whole; a null Config becomes a tape null.
        if (v1 is null) tape.WriteNull(); else _w1.Write(tape, v1);
    }
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };
    public override JalviVan.SpawnJS.JSObjects.VideoDecoderSupport ReadMembers(ref JSTapeReader reader)
    {
        var instance = new JalviVan.SpawnJS.JSObjects.VideoDecoderSupport();
        var v0 = _r0.Read(ref reader);
        // Supported is assigned unconditionally, since a bool read always yields a value.
        instance.Supported = v0;
        var v1 = _r1.Read(ref reader);
        // A null Config result leaves the instance's starting value in place.
        if (v1 is not null) instance.Config = v1;
        return instance;
    }
}

/// <summary>
/// Codec for the encoder init object; it mirrors the decoder init codec, except that the Output
/// callback takes two arguments, a chunk and its metadata.
/// </summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoEncoderInit : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoEncoderInit>
{
    /// <summary>
    /// Binds to the parameterless constructor of the encoder init type through UnsafeAccessor,
    /// regardless of that constructor's accessibility.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.VideoEncoderInit Construct();
    private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.EncodedVideoChunk, JalviVan.SpawnJS.JSObjects.EncodedVideoChunkMetadata>> _w0 = new JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.EncodedVideoChunk, JalviVan.SpawnJS.JSObjects.EncodedVideoChunkMetadata>>();
    private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>> _w1 = new JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>>();
    private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.EncodedVideoChunk, JalviVan.SpawnJS.JSObjects.EncodedVideoChunkMetadata>> _r0 = new JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.EncodedVideoChunk, JalviVan.SpawnJS.JSObjects.EncodedVideoChunkMetadata>>();
    private readonly JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>> _r1 = new JSPocoMember<ActionCallback<JalviVan.SpawnJS.JSObjects.DOMException>>();
    public Codec_JalviVan_SpawnJS_JSObjects_VideoEncoderInit()
        : base(new[] { "output", "error" }, new[] { "output", "error" })
    {
    }
    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoEncoderInit value)
    {
        var v0 = value.Output;
        // Null callbacks are written as null rather than absent, as in the decoder init codec.
        if (v0 is null) tape.WriteNull(); else _w0.Write(tape, v0);
        var v1 = value.Error;
        if (v1 is null) tape.WriteNull(); else _w1.Write(tape, v1);
    }
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };
    public override JalviVan.SpawnJS.JSObjects.VideoEncoderInit ReadMembers(ref JSTapeReader reader)
    {
        // The instance comes from Construct() rather than new, and the two callbacks are set only
        // when their read results are not null.
        var instance = Construct();
        var v0 = _r0.Read(ref reader);
        if (v0 is not null) instance.Output = v0;
        var v1 = _r1.Read(ref reader);
        if (v1 is not null) instance.Error = v1;
        return instance;
    }
}

/// <summary>
/// Codec for encoder configuration, with ten members: Codec is written as null when missing, Width
/// and Height are always written, and the seven others are written as absent when missing.
/// </summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoEncoderConfig : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoEncoderConfig>
{
    private readonly JSPocoMember<string?> _w0 = new JSPocoMember<string?>();
    /// <summary>
    /// Width and Height are plain ints, so their members have no null path on either side.
    /// </summary>
    private readonly JSPocoMember<int> _w1 = new JSPocoMember<int>();
    private readonly JSPocoMember<int> _w2 = new JSPocoMember<int>();
    private readonly JSPocoMember<System.Nullable<int>> _w3 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<System.Nullable<double>> _w4 = new JSPocoMember<System.Nullable<double>>();
    private readonly JSPocoMember<string?> _w5 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _w6 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _w7 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _w8 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _w9 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _r0 = new JSPocoMember<string?>();
    private readonly JSPocoMember<int> _r1 = new JSPocoMember<int>();
    private readonly JSPocoMember<int> _r2 = new JSPocoMember<int>();
    private readonly JSPocoMember<System.Nullable<int>> _r3 = new JSPocoMember<System.Nullable<int>>();
    private readonly JSPocoMember<System.Nullable<double>> _r4 = new JSPocoMember<System.Nullable<double>>();
    private readonly JSPocoMember<string?> _r5 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _r6 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _r7 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _r8 = new JSPocoMember<string?>();
    private readonly JSPocoMember<string?> _r9 = new JSPocoMember<string?>();
    public Codec_JalviVan_SpawnJS_JSObjects_VideoEncoderConfig()
        : base(new[] { "codec", "width", "height", "bitrate", "framerate", "bitrateMode", "latencyMode", "hardwareAcceleration", "alpha", "scalabilityMode" }, new[] { "codec", "width", "height", "bitrate", "framerate", "bitrateMode", "latencyMode", "hardwareAcceleration", "alpha", "scalabilityMode" })
    {
    }
    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoEncoderConfig value)
    {
        var v0 = value.Codec;
        if (v0 is null) tape.WriteNull(); else _w0.Write(tape, v0);
        var v1 = value.Width;
        // Width is written even when it is 0; Height below is handled the same way.
        _w1.Write(tape, v1);
        var v2 = value.Height;
        _w2.Write(tape, v2);
        var v3 = value.Bitrate;
        // Bitrate is int? and Framerate is double?; only a missing value becomes absent, so 0 and
        // 0.0 are written.
        if (!v3.HasValue) tape.WriteAbsent(); else _w3.Write(tape, v3);
        var v4 = value.Framerate;
        if (!v4.HasValue) tape.WriteAbsent(); else _w4.Write(tape, v4);
        var v5 = value.BitrateMode;
        // The five string modes from here on become absent when null; an empty string is still
        // written.
        if (v5 is null) tape.WriteAbsent(); else _w5.Write(tape, v5);
        var v6 = value.LatencyMode;
        if (v6 is null) tape.WriteAbsent(); else _w6.Write(tape, v6);
        var v7 = value.HardwareAcceleration;
        if (v7 is null) tape.WriteAbsent(); else _w7.Write(tape, v7);
        var v8 = value.Alpha;
        if (v8 is null) tape.WriteAbsent(); else _w8.Write(tape, v8);
        var v9 = value.ScalabilityMode;
        if (v9 is null) tape.WriteAbsent(); else _w9.Write(tape, v9);
    }
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema, _r8.Schema, _r9.Schema };
    public override JalviVan.SpawnJS.JSObjects.VideoEncoderConfig ReadMembers(ref JSTapeReader reader)
    {
        // Codec and the optional members keep this instance's starting values when their read
        // results are null.
        var instance = new JalviVan.SpawnJS.JSObjects.VideoEncoderConfig();
        var v0 = _r0.Read(ref reader);
        if (v0 is not null) instance.Codec = v0;
        var v1 = _r1.Read(ref reader);
        // Width and Height are assigned unconditionally, whatever value the read returns.
        instance.Width = v1;
        var v2 = _r2.Read(ref reader);
        instance.Height = v2;
        var v3 = _r3.Read(ref reader);
        if (v3 is not null) instance.Bitrate = v3;
        var v4 = _r4.Read(ref reader);
        // A null Framerate result leaves the instance's starting value in place.
        if (v4 is not null) instance.Framerate = v4;
        var v5 = _r5.Read(ref reader);
        if (v5 is not null) instance.BitrateMode = v5;
        var v6 = _r6.Read(ref reader);
        if (v6 is not null) instance.LatencyMode = v6;
        var v7 = _r7.Read(ref reader);
        if (v7 is not null) instance.HardwareAcceleration = v7;
        var v8 = _r8.Read(ref reader);
        if (v8 is not null) instance.Alpha = v8;
        var v9 = _r9.Read(ref reader);
        if (v9 is not null) instance.ScalabilityMode = v9;
        return instance;
    }
}

/// <summary>
/// Codec for per-call encode options, with the single member keyFrame; a missing value is written
/// as null.
/// </summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_VideoEncoderEncodeOptions : JSPocoCodec<JalviVan.SpawnJS.JSObjects.VideoEncoderEncodeOptions>
{
    private readonly JSPocoMember<System.Nullable<bool>> _w0 = new JSPocoMember<System.Nullable<bool>>();
    private readonly JSPocoMember<System.Nullable<bool>> _r0 = new JSPocoMember<System.Nullable<bool>>();
    public Codec_JalviVan_SpawnJS_JSObjects_VideoEncoderEncodeOptions()
        : base(new[] { "keyFrame" }, new[] { "keyFrame" })
    {
    }
    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.VideoEncoderEncodeOptions value)
    {
        var v0 = value.KeyFrame;
        // Only a KeyFrame without a value is written as null; false is a value and is written.
        if (!v0.HasValue) tape.WriteNull(); else _w0.Write(tape, v0);
    }
    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };
    public override JalviVan.SpawnJS.JSObjects.VideoEncoderEncodeOptions ReadMembers(ref JSTapeReader reader)
    {
        var instance = new JalviVan.SpawnJS.JSObjects.VideoEncoderEncodeOptions();
        var v0 = _r0.Read(ref reader);
        // A null read leaves KeyFrame at the instance's starting value.
        if (v0 is not null) instance.KeyFrame = v0;
        return instance;
    }
}
}
