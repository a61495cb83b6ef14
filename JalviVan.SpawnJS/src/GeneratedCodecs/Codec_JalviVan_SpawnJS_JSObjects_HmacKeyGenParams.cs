/*
 * Converts HmacKeyGenParams to and from a JS tape as hash, length and name. Hash and Name are
 * written as explicit null when unset, while the optional Length is left absent. On read, any
 * member that comes back null is not assigned, so the constructed defaults stay.
 */
using System.Runtime.CompilerServices;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.HmacKeyGenParams" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_HmacKeyGenParams : JSPocoCodec<JalviVan.SpawnJS.JSObjects.HmacKeyGenParams>
{
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.HmacKeyGenParams Construct();

    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<int?> _w1 = new();
    private readonly JSPocoMember<string> _w2 = new();
    private readonly JSPocoMember<string> _r0 = new();
    private readonly JSPocoMember<int?> _r1 = new();
    private readonly JSPocoMember<string> _r2 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_HmacKeyGenParams() : base(new[]{ "hash", "length", "name" }, new[]{ "hash", "length", "name" }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.HmacKeyGenParams value)
    {
        var v0 = value.Hash;
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
        var v1 = value.Length;
        // Only a missing Length is written as absent; a length of 0 is a value and is written.
        if (v1 is not null) { _w1.Write(tape, v1); } else { tape.WriteAbsent(); }
        var v2 = value.Name;
        if (v2 is null) { tape.WriteNull(); } else { _w2.Write(tape, v2); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema, _r1.Schema, _r2.Schema };

    public override JalviVan.SpawnJS.JSObjects.HmacKeyGenParams ReadMembers(ref JSTapeReader reader)
    {
        var dst = Construct();
        var v0 = _r0.Read(ref reader);
        if (v0 != null) dst.Hash = v0;
        var v1 = _r1.Read(ref reader);
        // A null result leaves Length untouched, while 0 is assigned like any other value.
        if (v1 != null) dst.Length = v1;
        var v2 = _r2.Read(ref reader);
        if (v2 != null) dst.Name = v2;
        return dst;
    }
}
