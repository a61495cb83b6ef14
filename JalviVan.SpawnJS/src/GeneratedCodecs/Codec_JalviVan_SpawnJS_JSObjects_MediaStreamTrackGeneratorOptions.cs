/*
 * Converts a MediaStreamTrackGeneratorOptions object to and from a JSTape through its one member,
 * Kind. The constructor gives the base codec the name "kind", which is the camelCase form of
 * "Kind", once for writing and once for reading. WriteMembers writes Kind through _w0. ReadMembers
 * creates a new options object and fills Kind from _r0, whose schema ReadMemberSchemas reports.
 */
using System.Numerics;
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;
using System.Runtime.CompilerServices;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_MediaStreamTrackGeneratorOptions : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.MediaStreamTrackGeneratorOptions>
{
    private readonly JSPocoMember<string> _w0 = new();

    private readonly JSPocoMember<string> _r0 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_MediaStreamTrackGeneratorOptions() : base(
        new[] { JsonNamingPolicy.CamelCase.ConvertName("Kind") },
        new[] { JsonNamingPolicy.CamelCase.ConvertName("Kind") })
    {
    }

    public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.MediaStreamTrackGeneratorOptions value)
    {
        {
            string v = value.Kind;
            // A null Kind is written with WriteNull, not WriteAbsent, so the slot is always
            // filled. Any non-null string, including an empty one, goes through _w0.
            if (v is null) { tape.WriteNull(); } else { _w0.Write(tape, v); }
        }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema };

    public override global::JalviVan.SpawnJS.JSObjects.MediaStreamTrackGeneratorOptions ReadMembers(ref JSTapeReader reader)
    {
        var value = new global::JalviVan.SpawnJS.JSObjects.MediaStreamTrackGeneratorOptions();
        {
            var v = _r0.Read(ref reader);
            // If the reader yields null, Kind keeps the value set by the parameterless
            // constructor.
            if (v is not null) value.Kind = (string)v;
        }
        return value;
    }

}
