/*
 * Converts a NavigationPreloadState object to and from a JSTape through two members, enabled and
 * headerValue, in that order. Enabled is a non-nullable bool: it is always written and always
 * assigned on read, with no null check. HeaderValue is a string that is written as an explicit
 * null when missing.
 */
using System.Numerics;
using System.Text.Json;
using JalviVan.SpawnJS;
using JalviVan.SpawnJS.JSObjects;
using System.Runtime.CompilerServices;

namespace JalviVan.SpawnJS.GeneratedCodecs;

internal sealed class Codec_JalviVan_SpawnJS_JSObjects_NavigationPreloadState : JSPocoCodec<global::JalviVan.SpawnJS.JSObjects.NavigationPreloadState>
{
    private readonly JSPocoMember<bool> _w0 = new();
    private readonly JSPocoMember<string> _w1 = new();

    private readonly JSPocoMember<bool> _r0 = new();
    private readonly JSPocoMember<string> _r1 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_NavigationPreloadState() : base(
        new[] { JsonNamingPolicy.CamelCase.ConvertName("Enabled"), JsonNamingPolicy.CamelCase.ConvertName("HeaderValue") },
        new[] { JsonNamingPolicy.CamelCase.ConvertName("Enabled"), JsonNamingPolicy.CamelCase.ConvertName("HeaderValue") })
    {
    }

    public override void WriteMembers(JSTape tape, global::JalviVan.SpawnJS.JSObjects.NavigationPreloadState value)
    {
        {
            bool v = value.Enabled;
            // A bool cannot be null, so there is no null branch here, and false goes through _w0
            // just as true does.
            _w0.Write(tape, v);
        }
        {
            string v = value.HeaderValue;
            // A null HeaderValue is written with WriteNull, not WriteAbsent, so the slot is always
            // filled.
            if (v is null) { tape.WriteNull(); } else { _w1.Write(tape, v); }
        }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[] { _r0.Schema, _r1.Schema };

    public override global::JalviVan.SpawnJS.JSObjects.NavigationPreloadState ReadMembers(ref JSTapeReader reader)
    {
        var value = new global::JalviVan.SpawnJS.JSObjects.NavigationPreloadState();
        {
            bool v = _r0.Read(ref reader);
            // Enabled is always assigned from the reader, even when the value is false, so it
            // never keeps its constructor default.
            value.Enabled = v;
        }
        {
            var v = _r1.Read(ref reader);
            // Only a non-null header value is assigned. A null leaves HeaderValue at its
            // constructor default.
            if (v is not null) value.HeaderValue = (string)v;
        }
        return value;
    }

}
