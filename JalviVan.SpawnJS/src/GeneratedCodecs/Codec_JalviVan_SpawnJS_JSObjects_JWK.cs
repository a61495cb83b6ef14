/*
 * Converts a JWK to and from a JS tape using the short member names kty, use, key_ops, alg, kid,
 * x5u, x5c and x5t, in that fixed order on both sides. The key type is the one member written as
 * an explicit null when unset; every other member is left absent. Reading creates a JWK with new,
 * reads all eight members in order and assigns only those that come back non-null.
 */
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.JWK" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_JWK : JSPocoCodec<JalviVan.SpawnJS.JSObjects.JWK>
{
    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _w1 = new();
    /// <summary>
    /// key_ops, x5c and x5t are string arrays; the other members are single strings.
    /// </summary>
    private readonly JSPocoMember<string[]> _w2 = new();
    private readonly JSPocoMember<string> _w3 = new();
    private readonly JSPocoMember<string> _w4 = new();
    private readonly JSPocoMember<string> _w5 = new();
    private readonly JSPocoMember<string[]> _w6 = new();
    private readonly JSPocoMember<string[]> _w7 = new();
    private readonly JSPocoMember<string> _r0 = new();
    private readonly JSPocoMember<string> _r1 = new();
    private readonly JSPocoMember<string[]> _r2 = new();
    private readonly JSPocoMember<string> _r3 = new();
    private readonly JSPocoMember<string> _r4 = new();
    private readonly JSPocoMember<string> _r5 = new();
    private readonly JSPocoMember<string[]> _r6 = new();
    private readonly JSPocoMember<string[]> _r7 = new();

    /// <summary>
    /// Keys are literal and do not follow the property names: KeyType maps to "kty", KeyOps to
    /// "key_ops" and KId to "kid".
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_JWK() : base(new[]{ "kty", "use", "key_ops", "alg", "kid", "x5u", "x5c", "x5t" }, new[]{ "kty", "use", "key_ops", "alg", "kid", "x5u", "x5c", "x5t" }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.JWK value)
    {
        var v0 = value.KeyType;
        // Unlike the seven members after it, a null key type is emitted as null instead of being
        // omitted.
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
        var v1 = value.Use;
        if (v1 is not null) { _w1.Write(tape, v1); } else { tape.WriteAbsent(); }
        var v2 = value.KeyOps;
        if (v2 is not null) { _w2.Write(tape, v2); } else { tape.WriteAbsent(); }
        var v3 = value.Alg;
        if (v3 is not null) { _w3.Write(tape, v3); } else { tape.WriteAbsent(); }
        var v4 = value.KId;
        if (v4 is not null) { _w4.Write(tape, v4); } else { tape.WriteAbsent(); }
        var v5 = value.X5u;
        if (v5 is not null) { _w5.Write(tape, v5); } else { tape.WriteAbsent(); }
        var v6 = value.X5c;
        if (v6 is not null) { _w6.Write(tape, v6); } else { tape.WriteAbsent(); }
        var v7 = value.X5t;
        if (v7 is not null) { _w7.Write(tape, v7); } else { tape.WriteAbsent(); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema, _r1.Schema, _r2.Schema, _r3.Schema, _r4.Schema, _r5.Schema, _r6.Schema, _r7.Schema };

    public override JalviVan.SpawnJS.JSObjects.JWK ReadMembers(ref JSTapeReader reader)
    {
        var dst = new JalviVan.SpawnJS.JSObjects.JWK();
        // Each read runs unconditionally, in key order, and a null result leaves that property at
        // the value new JWK() gave it.
        var v0 = _r0.Read(ref reader);
        if (v0 != null) dst.KeyType = v0;
        var v1 = _r1.Read(ref reader);
        if (v1 != null) dst.Use = v1;
        var v2 = _r2.Read(ref reader);
        if (v2 != null) dst.KeyOps = v2;
        var v3 = _r3.Read(ref reader);
        if (v3 != null) dst.Alg = v3;
        var v4 = _r4.Read(ref reader);
        if (v4 != null) dst.KId = v4;
        var v5 = _r5.Read(ref reader);
        if (v5 != null) dst.X5u = v5;
        var v6 = _r6.Read(ref reader);
        if (v6 != null) dst.X5c = v6;
        var v7 = _r7.Read(ref reader);
        if (v7 != null) dst.X5t = v7;
        return dst;
    }
}
