/*
 * Converts RsaHashedKeyGenParams to and from a JS tape as modulusLength, publicExponent, hash and
 * name, in that order on both sides. ModulusLength is an int and is always written and always
 * assigned. The other three are written as explicit null when unset and, on read, assigned only
 * when non-null. Construct supplies the instance that the reader fills.
 */
using System.Runtime.CompilerServices;
using JalviVan.SpawnJS.JSObjects;

namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.RsaHashedKeyGenParams" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RsaHashedKeyGenParams : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RsaHashedKeyGenParams>
{
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.RsaHashedKeyGenParams Construct();

    private readonly JSPocoMember<int> _w0 = new();
    private readonly JSPocoMember<byte[]> _w1 = new();
    /// <summary>
    /// Hash can be either a string or an RsaHash, carried as one union member.
    /// </summary>
    private readonly JSPocoMember<Union<string, JalviVan.SpawnJS.JSObjects.RsaHash>> _w2 = new();
    private readonly JSPocoMember<string> _w3 = new();
    private readonly JSPocoMember<int> _r0 = new();
    private readonly JSPocoMember<byte[]> _r1 = new();
    private readonly JSPocoMember<Union<string, JalviVan.SpawnJS.JSObjects.RsaHash>> _r2 = new();
    private readonly JSPocoMember<string> _r3 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_RsaHashedKeyGenParams() : base(new[]{ "modulusLength", "publicExponent", "hash", "name" }, new[]{ "modulusLength", "publicExponent", "hash", "name" }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RsaHashedKeyGenParams value)
    {
        var v0 = value.ModulusLength;
        _w0.Write(tape, v0);
        var v1 = value.PublicExponent;
        // The public exponent travels as a byte array.
        if (v1 is null) { tape.WriteNull(); } else { _w1.Write(tape, v1); }
        var v2 = value.Hash;
        if (v2 is null) { tape.WriteNull(); } else { _w2.Write(tape, v2); }
        var v3 = value.Name;
        if (v3 is null) { tape.WriteNull(); } else { _w3.Write(tape, v3); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema };

    public override JalviVan.SpawnJS.JSObjects.RsaHashedKeyGenParams ReadMembers(ref JSTapeReader reader)
    {
        var dst = Construct();
        var v0 = _r0.Read(ref reader);
        // Assigned unconditionally: an int has no null to skip, so a 0 read here becomes the
        // modulus length.
        dst.ModulusLength = v0;
        var v1 = _r1.Read(ref reader);
        if (v1 != null) dst.PublicExponent = v1;
        var v2 = _r2.Read(ref reader);
        // When Hash comes back null it keeps the value Construct left, just like PublicExponent
        // and Name.
        if (v2 != null) dst.Hash = v2;
        var v3 = _r3.Read(ref reader);
        if (v3 != null) dst.Name = v3;
        return dst;
    }
}
