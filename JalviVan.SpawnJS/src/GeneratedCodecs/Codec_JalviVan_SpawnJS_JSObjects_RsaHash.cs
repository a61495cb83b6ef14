/*
 * Converts RsaHash to and from a JS tape as one string member, name. RsaHash is also one of the
 * two types RsaHashedKeyGenParams.Hash can hold. A null Name is written as null, and reading
 * creates the object with new and sets Name only when the read value is not null.
 */
using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.RsaHash" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_RsaHash : JSPocoCodec<JalviVan.SpawnJS.JSObjects.RsaHash>
{
    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _r0 = new();

    /// <summary>
    /// "Name" camel-cases to "name".
    /// </summary>
    public Codec_JalviVan_SpawnJS_JSObjects_RsaHash() : base(new[]{ JsonNamingPolicy.CamelCase.ConvertName("Name") }, new[]{ JsonNamingPolicy.CamelCase.ConvertName("Name") }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.RsaHash value)
    {
        var v0 = value.Name;
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema };

    public override JalviVan.SpawnJS.JSObjects.RsaHash ReadMembers(ref JSTapeReader reader)
    {
        var dst = new JalviVan.SpawnJS.JSObjects.RsaHash();
        var v0 = _r0.Read(ref reader);
        if (v0 != null) dst.Name = v0;
        return dst;
    }
}
