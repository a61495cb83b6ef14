/*
 * Converts CryptoSignParams to and from a JS tape with one member, Name. Its key is produced at
 * construction by the camel-case policy, so "Name" becomes "name". Writing emits null for a
 * missing Name. Reading builds the object through Construct and sets Name only when a value came
 * back.
 */
using System.Runtime.CompilerServices;
using System.Text.Json;
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.CryptoSignParams" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CryptoSignParams : JSPocoCodec<JalviVan.SpawnJS.JSObjects.CryptoSignParams>
{
    /// <summary>
    /// Invokes the parameterless constructor via UnsafeAccessor, which works regardless of the
    /// constructor's accessibility.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.CryptoSignParams Construct();

    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _r0 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_CryptoSignParams() : base(new[]{ JsonNamingPolicy.CamelCase.ConvertName("Name") }, new[]{ JsonNamingPolicy.CamelCase.ConvertName("Name") }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.CryptoSignParams value)
    {
        var v0 = value.Name;
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema };

    public override JalviVan.SpawnJS.JSObjects.CryptoSignParams ReadMembers(ref JSTapeReader reader)
    {
        var dst = Construct();
        var v0 = _r0.Read(ref reader);
        if (v0 != null) dst.Name = v0;
        return dst;
    }
}
