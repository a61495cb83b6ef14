/*
 * Converts a MediaStreamTrackProcessorOptions object to and from a JSTape through two members,
 * Track and MaxBufferSize, kept in that order. The two name arrays, the _w and _r fields, the
 * writes and the reads all follow this order, so index 0 is Track and index 1 is MaxBufferSize
 * everywhere. The two members treat nulls differently when written: a null Track becomes an
 * explicit null, while a null MaxBufferSize is left absent.
 */
using System.Numerics;
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;
using System.Runtime.CompilerServices;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaStreamTrackProcessorOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.MediaStreamTrackProcessorOptions>
{
    private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.MediaStreamTrack> _w0 = new();
    private readonly JSPocoMember<int?> _w1 = new();

    private readonly JSPocoMember<global::JalviVan.SpawnJS.JSObjects.MediaStreamTrack> _r0 = new();
    private readonly JSPocoMember<int?> _r1 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_MediaStreamTrackProcessorOptions() : base(
        new[] { JsonNamingPolicy.CamelCase.ConvertName("Track"), JsonNamingPolicy.CamelCase.ConvertName("MaxBufferSize") },
        new[] { JsonNamingPolicy.CamelCase.ConvertName("Track"), JsonNamingPolicy.CamelCase.ConvertName("MaxBufferSize") })
    {
    }

    public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.MediaStreamTrackProcessorOptions value)
    {
        {
            global::JalviVan.SpawnJS.JSObjects.MediaStreamTrack v = value.Track;
            // A null Track is written as an explicit null through WriteNull. A non-null track is
            // handed to _w0.
            if (v is null) { tape.WriteNull(); } else { _w0.Write(tape, v); }
        }
        {
            int? v = value.MaxBufferSize;
            // A null MaxBufferSize writes nothing through WriteAbsent. A value such as 8 goes
            // through _w1 as an int?.
            if (v is null) { tape.WriteAbsent(); } else { _w1.Write(tape, v); }
        }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

    public override global::JalviVan.SpawnJS.JSObjects.MediaStreamTrackProcessorOptions ReadMembers(ref JSTapeReader reader)
    {
        var value = new global::JalviVan.SpawnJS.JSObjects.MediaStreamTrackProcessorOptions();
        {
            var v = _r0.Read(ref reader);
            // Track is read before MaxBufferSize because the reader is passed by ref and each Read
            // moves through it in turn.
            if (v is not null) value.Track = (global::JalviVan.SpawnJS.JSObjects.MediaStreamTrack)v;
        }
        {
            var v = _r1.Read(ref reader);
            // A null here leaves MaxBufferSize at its constructor default rather than overwriting
            // it.
            if (v is not null) value.MaxBufferSize = (int?)v;
        }
        return value;
    }

}
