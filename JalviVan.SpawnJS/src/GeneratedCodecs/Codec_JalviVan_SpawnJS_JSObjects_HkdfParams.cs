/*
 * Writes HkdfParams to a JS tape as hash, salt, info and name, in that order. The codec has no
 * read side: it passes null for the second name array and overrides neither ReadMembers nor
 * ReadMemberSchemas.
 */
using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.HkdfParams" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_HkdfParams : JSPocoCodec<JalviVan.SpawnJS.JSObjects.HkdfParams>
{
    private readonly JSPocoMember<string> _w0 = new();
    /// <summary>
    /// Salt and Info share this union type, which can hold an ArrayBuffer, TypedArray, DataView or
    /// byte array; each member has its own writer.
    /// </summary>
    private readonly JSPocoMember<Union<JalviVan.SpawnJS.JSObjects.ArrayBuffer, JalviVan.SpawnJS.JSObjects.TypedArray, JalviVan.SpawnJS.JSObjects.DataView, byte[]>> _w1 = new();
    private readonly JSPocoMember<Union<JalviVan.SpawnJS.JSObjects.ArrayBuffer, JalviVan.SpawnJS.JSObjects.TypedArray, JalviVan.SpawnJS.JSObjects.DataView, byte[]>> _w2 = new();
    private readonly JSPocoMember<string> _w3 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_HkdfParams() : base(new[]{ JsonNamingPolicy.CamelCase.ConvertName("Hash"), JsonNamingPolicy.CamelCase.ConvertName("Salt"), JsonNamingPolicy.CamelCase.ConvertName("Info"), JsonNamingPolicy.CamelCase.ConvertName("Name") }, null) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.HkdfParams value)
    {
        var v0 = value.Hash;
        // Every member here, including the union-typed ones, is written as an explicit null when
        // unset, never as absent.
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
        var v1 = value.Salt;
        if (v1 is null) { tape.WriteNull(); } else { _w1.Write(tape, v1); }
        var v2 = value.Info;
        if (v2 is null) { tape.WriteNull(); } else { _w2.Write(tape, v2); }
        var v3 = value.Name;
        if (v3 is null) { tape.WriteNull(); } else { _w3.Write(tape, v3); }
    }
}
