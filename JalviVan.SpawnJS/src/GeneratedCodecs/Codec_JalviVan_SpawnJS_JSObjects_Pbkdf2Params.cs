/*
 * Writes Pbkdf2Params to a JS tape as hash, salt, iterations and name. The null second array and
 * the lack of read overrides make this codec write-only.
 */
using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.Pbkdf2Params" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_Pbkdf2Params : JSPocoCodec<JalviVan.SpawnJS.JSObjects.Pbkdf2Params>
{
    private readonly JSPocoMember<string> _w0 = new();
    /// <summary>
    /// Salt may be an ArrayBuffer, TypedArray, DataView or byte array, all carried through one
    /// union writer.
    /// </summary>
    private readonly JSPocoMember<Union<JalviVan.SpawnJS.JSObjects.ArrayBuffer, JalviVan.SpawnJS.JSObjects.TypedArray, JalviVan.SpawnJS.JSObjects.DataView, byte[]>> _w1 = new();
    private readonly JSPocoMember<int> _w2 = new();
    private readonly JSPocoMember<string> _w3 = new();

    /// <summary>
    /// CamelCase turns "Iterations" into "iterations", and likewise for the other three names.
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_Pbkdf2Params() : base(new[]{ JsonNamingPolicy.CamelCase.ConvertName("Hash"), JsonNamingPolicy.CamelCase.ConvertName("Salt"), JsonNamingPolicy.CamelCase.ConvertName("Iterations"), JsonNamingPolicy.CamelCase.ConvertName("Name") }, null) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.Pbkdf2Params value)
    {
        var v0 = value.Hash;
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
        var v1 = value.Salt;
        if (v1 is null) { tape.WriteNull(); } else { _w1.Write(tape, v1); }
        var v2 = value.Iterations;
        // Iterations is an int, so it has no null case and is always written, 0 included.
        _w2.Write(tape, v2);
        var v3 = value.Name;
        if (v3 is null) { tape.WriteNull(); } else { _w3.Write(tape, v3); }
    }
}
