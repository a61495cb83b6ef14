/*
 * Converts CryptoImportParams, a single-member object, to and from a JS tape under the key "name".
 * A null Name is written as an explicit null, and on read a null result leaves Name as the
 * constructor set it.
 */
using System.Runtime.CompilerServices;
using JalviVan.SpawnJS.JSObjects;
namespace JalviVan.SpawnJS.GeneratedCodecs;

/// <summary>Generated JS POCO codec for <see cref="JalviVan.SpawnJS.JSObjects.CryptoImportParams" />.</summary>
internal sealed class Codec_JalviVan_SpawnJS_JSObjects_CryptoImportParams : JSPocoCodec<JalviVan.SpawnJS.JSObjects.CryptoImportParams>
{
    /// <summary>
    /// Lets the codec create the instance through its parameterless constructor without that
    /// constructor having to be public.
    /// </summary>
    [UnsafeAccessor(UnsafeAccessorKind.Constructor)]
    private static extern JalviVan.SpawnJS.JSObjects.CryptoImportParams Construct();

    private readonly JSPocoMember<string> _w0 = new();
    private readonly JSPocoMember<string> _r0 = new();

    public Codec_JalviVan_SpawnJS_JSObjects_CryptoImportParams() : base(new[]{ "name" }, new[]{ "name" }) {}

    public override void WriteMembers(JSTape tape, JalviVan.SpawnJS.JSObjects.CryptoImportParams value)
    {
        var v0 = value.Name;
        if (v0 is null) { tape.WriteNull(); } else { _w0.Write(tape, v0); }
    }

    protected override JSSchema[] ReadMemberSchemas() => new[]{ _r0.Schema };

    public override JalviVan.SpawnJS.JSObjects.CryptoImportParams ReadMembers(ref JSTapeReader reader)
    {
        var dst = Construct();
        var v0 = _r0.Read(ref reader);
        if (v0 != null) dst.Name = v0;
        return dst;
    }
}
